/*
 * Returns the app's version name and version code from the package manager, reading each once and
 * caching it in static fields shared by all instances. An empty name or zero code counts as not
 * yet read, so such values are looked up again on every call.
 */
using Android.App;
using Android.Content.PM;
using Mobile.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.VersionRenderer))]

namespace Mobile.Droid.Renderers {
    public class VersionRenderer : IAppVersion {
        private static string _versionString;
        private static int _versionCode;

        public string GetVersion() {
            if (string.IsNullOrEmpty(_versionString)) {
                var context = Application.Context;
                _versionString = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
            }

            return _versionString;
        }

        public int GetBuild() {
            if (_versionCode == 0) {
                var context = Application.Context;
                _versionCode = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode;
            }

            return _versionCode;
        }
    }
}
