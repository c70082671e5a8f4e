/*
 * Removes from a string every character the platform rejects in file names or paths, plus '!', '?'
 * and '.'.
 */
using System.IO;
using System.Collections.Generic;

namespace DalsaRio
{
    public static class StringExtensions
    {
        /// <summary>
        /// Builds a new set on every read; characters found in both platform lists appear only
        /// once.
        /// </summary>
        static ICollection<char> InvalidFileNameCharacters
        {
            get
            {
                var invalidFileNameChars = new HashSet<char>(Path.GetInvalidFileNameChars());
                invalidFileNameChars.UnionWith(Path.GetInvalidPathChars());
                invalidFileNameChars.UnionWith("!?.");
                return invalidFileNameChars;
            }
        }

        public static string RemoveInvalidFileCharacters(this string str)
        {
            foreach (var c in InvalidFileNameCharacters)
            {
                // Each pass removes every occurrence of one character. For example, "Hi! Anna.png"
                // becomes "Hi Annapng", since dots are removed too.
                str = str.Replace(c.ToString(), "");
            }
            return str;
        }
    }
}
