using Xamarin.Forms;

namespace CrossVideoPlayer.FormsPlugin.Abstractions
{
    /// <summary>
    /// Plays the stream at VideoSource, turned by Rotate degrees (0, 90, 180 or 270).
    /// </summary>
    public class CrossVideoPlayerView : ContentView
    {
        public CrossVideoPlayerView()
        {
            Content = new InternalCrossVideoPlayerView();
        }

        public string VideoSource { get; set; }

        public int Rotate { get; set; }
    }

    /// <summary>
    /// The view that the platform renders; its parent is the CrossVideoPlayerView.
    /// </summary>
    public class InternalCrossVideoPlayerView : View
    {
    }
}
