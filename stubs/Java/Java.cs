// Stand-in for the Java types of the Xamarin.Android binding (Java.Lang, Java.IO, Java.Text,
// Java.Util), doing their work over System.IO and System.DateTime.
using System;
using System.Globalization;
using System.IO;

namespace Java.Lang {
    public class Object : IDisposable {
        public void Dispose() {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
        }
    }
}

namespace Java.IO {
    public class File : Java.Lang.Object {
        public File(string path) {
            AbsolutePath = Path.GetFullPath(path);
        }

        public File(File parent, string child) : this(parent.AbsolutePath, child) {
        }

        public File(string parent, string child) : this(Path.Combine(parent, child)) {
        }

        public string AbsolutePath { get; }

        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);

        public bool Mkdirs() {
            if (Exists())
                return false;
            Directory.CreateDirectory(AbsolutePath);
            return true;
        }
    }
}

namespace Java.Util {
    public class Date : Java.Lang.Object {
        internal DateTime Value { get; } = DateTime.Now;
    }
}

namespace Java.Text {
    /// <summary>
    /// Patterns are handed to .NET as they are: the letters y, M, d, H, m and s mean the same in both.
    /// </summary>
    public class SimpleDateFormat : Java.Lang.Object {
        private readonly string _pattern;

        public SimpleDateFormat(string pattern) {
            _pattern = pattern;
        }

        public string Format(Java.Util.Date date) => date.Value.ToString(_pattern, CultureInfo.InvariantCulture);
    }
}
