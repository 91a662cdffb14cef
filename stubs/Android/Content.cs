// Stand-in for Xamarin.Android's Android.Content, Android.Content.PM, Android.Content.Res,
// Android.Net and Android.Runtime: contexts, intents, the manifest and the app's resources, read
// from the files that the app's project copies beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content {
    public abstract class Context : Java.Lang.Object {
        public const string PowerService = "power";

        private static readonly PowerManager _powerManager = new PowerManager();

        /// <summary>
        /// Every intent started on the device, in order, as a person would see the screens open.
        /// </summary>
        public static List<Intent> StartedIntents { get; } = new List<Intent>();

        public static List<Intent> Broadcasts { get; } = new List<Intent>();

        public PackageManager PackageManager { get; } = new PackageManager();

        public string PackageName => (string)PackageManager.Manifest.Attribute("package");

        public Resources Resources { get; } = new Resources();

        /// <summary>
        /// Only "power" gives a service in this stub; Android serves many other names.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) => name == PowerService ? _powerManager : null;

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Here the activity is created and its OnCreate runs before this returns; Android starts
        /// it later, on the main loop.
        /// </summary>
        public void StartActivity(Intent intent) {
            StartedIntents.Add(intent);
            Activity.Launch(intent);
        }

        /// <summary>
        /// Only recorded here; unlike Android, no receiver is ever handed the intent.
        /// </summary>
        public void SendBroadcast(Intent intent) {
            Broadcasts.Add(intent);
        }
    }

    public class Intent : Java.Lang.Object {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";

        private readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent() {
        }

        public Intent(string action) {
            Action = action;
        }

        /// <summary>
        /// The context is ignored in this stub; Android takes its package to build the component
        /// name.
        /// </summary>
        public Intent(Context packageContext, System.Type type) {
            Component = type;
        }

        public string Action { get; private set; }

        public string Type { get; private set; }

        public Android.Net.Uri Data { get; private set; }

        /// <summary>
        /// The activity class that the intent starts; null for an implicit intent.
        /// </summary>
        public System.Type Component { get; }

        public Intent SetAction(string action) {
            Action = action;
            return this;
        }

        public Intent SetType(string type) {
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data) {
            Data = data;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type) {
            Type = type;
            return SetData(data);
        }

        public Intent PutExtra(string name, string value) {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.GetValueOrDefault(name);
    }

    public enum DialogButtonType {
        Negative = -2,
        Positive = -1
    }

    public class DialogClickEventArgs : EventArgs {
        public DialogClickEventArgs(int which) {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM {
    /// <summary>
    /// Reads the AndroidManifest.xml that the app's project copies beside the program.
    /// </summary>
    public class PackageManager : Java.Lang.Object {
        private static readonly XNamespace _android = "http://schemas.android.com/apk/res/android";

        internal XElement Manifest => XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root;

        /// <summary>
        /// packageName and flags are ignored here; Android throws NameNotFoundException for a
        /// package that is not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags) {
            var manifest = Manifest;
            return new PackageInfo {
                VersionName = (string)manifest.Attribute(_android + "versionName"),
                VersionCode = (int)manifest.Attribute(_android + "versionCode")
            };
        }
    }

    public class PackageInfo : Java.Lang.Object {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }
}

namespace Android.Content.Res {
    /// <summary>
    /// The app's resources, under Resources/ beside the program. An id maps back to its type and
    /// name through the class that the app's ResourceDesigner attribute names.
    /// </summary>
    public class Resources : Java.Lang.Object {
        /// <summary>
        /// Density is fixed at 2.75 here; on Android it is the device's own.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 2.75f };

        public string GetString(int id) => GetString(Find(id).Name);

        internal static string GetString(string name) =>
            Directory.EnumerateFiles(Folder("values"), "*.xml").SelectMany(file => XDocument.Load(file).Root.Elements("string"))
                .First(x => (string)x.Attribute("name") == name).Value;

        internal static string GetFile(int id) {
            var (type, name) = Find(id);
            return Directory.EnumerateFiles(Folder(type), name + ".*").First();
        }

        private static string Folder(string type) => Path.Combine(AppContext.BaseDirectory, "Resources", type);

        private static (string Type, string Name) Find(int id) {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                var designer = assembly.GetCustomAttribute<ResourceDesignerAttribute>();
                if (designer == null)
                    continue;
                foreach (var type in assembly.GetType(designer.FullName).GetNestedTypes())
                    foreach (var field in type.GetFields())
                        if (field.IsLiteral && (int)field.GetRawConstantValue() == id)
                            return (type.Name.ToLowerInvariant(), field.Name);
            }
            // Android throws Resources.NotFoundException for an unknown id, not
            // KeyNotFoundException.
            throw new KeyNotFoundException($"Resource ID #0x{id:x}");
        }
    }
}

namespace Android.Net {
    public class Uri : Java.Lang.Object {
        public string Path { get; private set; }

        public static Uri FromFile(Java.IO.File file) => new Uri { Path = file.AbsolutePath };
    }
}

namespace Android.Runtime {
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute {
        public ResourceDesignerAttribute(string fullName) {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }
}
