/*
 * Holds the text a theme draws: a name, an age, a saying and four logo strings, each trimmed and
 * fixed once the object is built.
 */
using System;

namespace DalsaRio
{
    public class InputData
    {
        public InputData(string name, string age, string saying, string logo1, string logo2, string logo3,
            string logo4)
        {
            // A null argument becomes an empty string, so every property is non-null and
            // GetHashCode below never meets null.
            Name = name!=null?name.Trim():"";
            Age = age!=null?age.Trim():"";
            Saying = saying!=null?saying.Trim():"";
            Logo1 = logo1!=null?logo1.Trim():"";
            Logo2 = logo2!=null?logo2.Trim():"";
            Logo3 = logo3!=null?logo3.Trim():"";
            Logo4 = logo4!=null?logo4.Trim():"";
        }

        public string Name { get; private set; }
        public string Age { get; private set; }
        public string Saying { get; private set; }
        public string Logo1 { get; private set; }
        public string Logo2 { get; private set; }
        public string Logo3 { get; private set; }
        public string Logo4 { get; private set; }

        public override int GetHashCode()
        {
            // XOR of the seven field hashes ignores order, so swapping two fields gives the same
            // value, and two equal fields cancel each other out.
            return Name.GetHashCode() ^ Age.GetHashCode() ^ Saying.GetHashCode() ^ Logo1.GetHashCode() ^
                   Logo2.GetHashCode() ^ Logo3.GetHashCode() ^ Logo4.GetHashCode();
        }
    }
}
