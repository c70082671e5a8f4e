// Stand-in for the Java types of Mono.Android (not on these machines) that src/Droid calls:
// Java.Lang.Object, the base of bound Java objects; Java.IO.File over System.IO; the date format
// and date that name the camera's temp file.
using System;
using System.Globalization;
using System.IO;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) => AbsolutePath = Path.GetFullPath(path);

        public File(File parent, string child) : this(Path.Combine(parent.AbsolutePath, child))
        {
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public bool Mkdirs()
        {
            if (Exists()) return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }

        public long Length() => System.IO.File.Exists(AbsolutePath) ? new FileInfo(AbsolutePath).Length : 0;

        public bool SetReadable(bool readable, bool ownerOnly) => Exists();

        public bool Delete()
        {
            if (!System.IO.File.Exists(AbsolutePath)) return false;
            System.IO.File.Delete(AbsolutePath);
            return true;
        }

        /// <summary>
        /// Creates an empty file named prefix, a random number and suffix (".tmp" when null).
        /// </summary>
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var file = new File(directory, prefix + Random.Shared.NextInt64() + (suffix ?? ".tmp"));
            System.IO.File.Create(file.AbsolutePath).Dispose();
            return file;
        }
    }
}

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        internal DateTime Value { get; } = DateTime.Now;
    }
}

namespace Java.Text
{
    /// <summary>
    /// The pattern letters the app uses (y, M, d, H, m, s) mean the same in .NET.
    /// </summary>
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;

        public SimpleDateFormat(string pattern) => this.pattern = pattern;

        public string Format(Java.Util.Date date) => date.Value.ToString(pattern, CultureInfo.InvariantCulture);
    }
}
