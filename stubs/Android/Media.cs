// Stand-in for Xamarin.Android's Android.Media: the sound that plays and the files handed to the
// media scanner, kept where a caller can read them.
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;

namespace Android.Media {
    public class MediaPlayer : Java.Lang.Object {
        /// <summary>
        /// The player whose sound is playing now.
        /// </summary>
        public static MediaPlayer Playing { get; private set; }

        /// <summary>
        /// The file that the player plays.
        /// </summary>
        public string DataSource { get; private set; }

        public static MediaPlayer Create(Context context, int resid) => new MediaPlayer { DataSource = Resources.GetFile(resid) };

        public bool Released { get; private set; }

        public void Start() {
            Playing = this;
        }

        public void Release() {
            Released = true;
            if (Playing == this) {
                Playing = null;
            }
        }
    }

    public class MediaScannerConnection : Java.Lang.Object {
        public static List<string> ScannedFiles { get; } = new List<string>();

        public static void ScanFile(Context context, string[] paths, string[] mimeTypes, IOnScanCompletedListener callback) {
            ScannedFiles.AddRange(paths);
        }

        public interface IOnScanCompletedListener {
        }
    }
}
