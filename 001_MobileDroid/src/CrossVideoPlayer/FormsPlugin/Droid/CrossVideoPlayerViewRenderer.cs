/*
 * Hosts a LivePreview as the native Android control for the Forms video element, starting its
 * stream with the parent view's source and rotation when an element is first attached. The preview
 * calls back through LivePreview.ILivePreviewInterface: on initialization the renderer starts
 * playback, and on error it logs and restarts the stream a limited number of times. Disposal stops
 * the stream before base cleanup runs.
 */
using Android.Content;
using Android.Media;
using Android.Util;
using Android.Views;
using Android.Widget;
using CrossVideoPlayer.FormsPlugin.Abstractions;
using DE.Ambes.Livevideopreview;
using System.Net.NetworkInformation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(InternalCrossVideoPlayerView), typeof(CrossVideoPlayer.FormsPlugin.Droid.CrossVideoPlayerViewRenderer))]

namespace CrossVideoPlayer.FormsPlugin.Droid
{
    public class CrossVideoPlayerViewRenderer : ViewRenderer<InternalCrossVideoPlayerView, Android.Views.View>, LivePreview.ILivePreviewInterface
    {
        private const string TAG = "CrossVideoPlayerViewRenderer";
        private LivePreview _livePreview;
        private int _errorCount;

        public CrossVideoPlayerViewRenderer(Context context) : base(context)
        {
        }

        /// <summary>
        /// Maps degrees to a quarter-turn index, e.g. Rotate 270 gives 3; any other value than 90,
        /// 180 or 270, such as 0 or 45, gives 0.
        /// </summary>
        private static int GetLivePreviewRotation(CrossVideoPlayerView crossVideoPlayerView)
        {
            switch (crossVideoPlayerView.Rotate)
            {
                case 90:
                    return 1;
                case 180:
                    return 2;
                case 270:
                    return 3;
                default:
                    return 0;
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<InternalCrossVideoPlayerView> e)
        {
            base.OnElementChanged(e);

            // The preview is made once, when the element is first set.
            if (Control == null && e.NewElement != null)
            {
                // The internal element must sit inside a CrossVideoPlayerView, or this cast
                // throws.
                var crossVideoPlayerView = (CrossVideoPlayerView)Element.Parent;
                _livePreview = new LivePreview(Context, this);
                SetNativeControl(_livePreview);
                _livePreview.StartStream(crossVideoPlayerView.VideoSource, GetLivePreviewRotation(crossVideoPlayerView));
            }
        }

        public void LivePreviewError(string error)
        {
            Log.Error(TAG, $"ERROR=>{error}");

            // The count is never reset, so at most five restarts occur per renderer; later errors
            // are only logged.
            if (_errorCount < 5)
            {
                _errorCount++;
                _livePreview.RestartStream();
            }
        }

        public void PreviewInitialized()
        {
            _livePreview.Play();
        }

        protected override void Dispose(bool disposing)
        {
            // The preview is null if no element was ever attached.
            _livePreview?.StopStream();
            base.Dispose(disposing);
        }
    }
}
