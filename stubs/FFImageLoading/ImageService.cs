// Replacement for Xamarin.FFImageLoading's ImageService (not served here): its memory cache of
// decoded images.
using System.Collections.Generic;
using Android.Graphics;

namespace FFImageLoading {
    public class ImageService {
        public static ImageService Instance { get; } = new ImageService();

        public Dictionary<string, Bitmap> MemoryCache { get; } = new Dictionary<string, Bitmap>();

        public void InvalidateMemoryCache() {
            MemoryCache.Clear();
        }
    }
}
