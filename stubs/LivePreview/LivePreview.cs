// Stand-in for the live video preview binding (DE.Ambes.Livevideopreview), a native stream view:
// no stream is decoded. A well-formed stream URL reports PreviewInitialized to the listener, any
// other LivePreviewError; the view keeps whether it plays, at which rotation, how often it was
// restarted and whether it was stopped.
using System;
using Android.Content;

namespace DE.Ambes.Livevideopreview {
    public class LivePreview : Android.Views.View {
        private readonly ILivePreviewInterface _listener;
        private string _url;

        public LivePreview(Context context, ILivePreviewInterface listener) : base(context) {
            _listener = listener;
        }

        public bool IsPlaying { get; private set; }

        public int Rotation { get; private set; }

        public int Restarts { get; private set; }

        public bool IsStopped { get; private set; }

        public void StartStream(string url, int rotation) {
            _url = url;
            Rotation = rotation;
            Open();
        }

        public void RestartStream() {
            Restarts++;
            Open();
        }

        public void Play() {
            IsPlaying = true;
        }

        public void StopStream() {
            IsPlaying = false;
            IsStopped = true;
        }

        private void Open() {
            if (Uri.IsWellFormedUriString(_url, UriKind.Absolute))
                _listener.PreviewInitialized();
            else
                _listener.LivePreviewError($"can't open stream {_url}");
        }

        public interface ILivePreviewInterface {
            void LivePreviewError(string error);

            void PreviewInitialized();
        }
    }
}
