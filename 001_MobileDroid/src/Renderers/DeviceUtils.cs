/*
 * Android side of the shared IDeviceUtils service, found through the Xamarin.Forms Dependency
 * attribute. It kills the process, opens the feedback screen, plays a bundled tone, opens an image
 * viewer and frees memory.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using FFImageLoading;
using Mobile.Interfaces;
using Plugin.CurrentActivity;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.DeviceUtils))]

namespace Mobile.Droid.Renderers
{
    public class DeviceUtils : IDeviceUtils
    {
        /// <summary>
        /// Holds the last player created by PlayWavFile, so the next call can release it before
        /// making a new one.
        /// </summary>
        private MediaPlayer _mediaPlayer;

        public void ExitApplication()
        {
            // Ends the app by killing its own process, so no activity lifecycle callbacks run.
            Process.KillProcess(Process.MyPid());
        }

        /// <summary>
        /// True on API 21 and above.
        /// </summary>
        public bool ShouldCheckPermissionStatus() => Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop;

        public void ShowFeedbackScreen() => HockeyApp.Android.FeedbackManager.ShowFeedbackActivity(CrossCurrentActivity.Current.Activity ?? Application.Context, System.Array.Empty<Android.Net.Uri>());

        public bool PlayWavFile()
        {
            // Releasing the previous player first means at most one player is held at a time; the
            // null check covers the first call.
            _mediaPlayer?.Release();
            _mediaPlayer = MediaPlayer.Create(CrossCurrentActivity.Current.Activity ?? Application.Context, Resource.Raw.messaging_smsreceived_tone);
            _mediaPlayer.Start();
            // Returns true on every call that gets this far.
            return true;
        }

        public void OpenGallery(string path)
        {
            var context = CrossCurrentActivity.Current.Activity ?? Application.Context;

            var intent = new Intent();
            intent.SetAction(Intent.ActionView);
            // Wraps the path in a file URI with a generic image MIME type, so any installed app
            // that views images can open it.
            intent.SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(path)), "image/*");

            context.StartActivity(intent);
        }

        public void CleanMemoryCaches()
        {
            ImageService.Instance.InvalidateMemoryCache();
            // The image loader's memory cache is cleared first so its bitmaps are no longer
            // referenced when the forced full collection runs.
            System.GC.Collect(System.GC.MaxGeneration, System.GCCollectionMode.Forced);
        }
    }
}
