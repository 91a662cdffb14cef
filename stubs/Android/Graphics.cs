// Stand-in for Xamarin.Android's Android.Graphics, handing bitmaps on to SkiaSharp: decode, scale,
// draw, and compress as JPEG or PNG at the given quality.
using System.IO;
using System.Threading.Tasks;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics {
    public class Bitmap : Java.Lang.Object {
        internal Bitmap(SKBitmap skBitmap) {
            SkBitmap = skBitmap;
        }

        internal SKBitmap SkBitmap { get; }

        public int Width => SkBitmap.Width;

        public int Height => SkBitmap.Height;

        public enum CompressFormat {
            Jpeg,
            Png
        }

        public bool Compress(CompressFormat format, int quality, Stream stream) =>
            SkBitmap.Encode(stream, format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.Run(() => Compress(format, quality, stream));

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.SkBitmap.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None));

        protected override void Dispose(bool disposing) {
            SkBitmap.Dispose();
        }
    }

    /// <summary>
    /// Decoders answer null for bytes that are not an image, as Android's do.
    /// </summary>
    public static class BitmapFactory {
        public class Options {
            public int InSampleSize { get; set; }

            public bool InMutable { get; set; }
        }

        /// <summary>
        /// opts is ignored in this stub, so InSampleSize never shrinks the decoded image and
        /// InMutable has no effect, unlike Android.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts = null) =>
            Decode(new MemoryStream(data, offset, length));

        public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length, Options opts = null) =>
            Task.Run(() => DecodeByteArray(data, offset, length, opts));

        public static Bitmap DecodeFile(string pathName, Options opts) => Decode(File.OpenRead(pathName));

        public static Task<Bitmap> DecodeResourceAsync(Resources res, int id) => Task.Run(() => DecodeFile(Resources.GetFile(id), null));

        private static Bitmap Decode(Stream stream) {
            using (var codec = SKCodec.Create(stream))
                return codec == null ? null : new Bitmap(SKBitmap.Decode(codec));
        }
    }

    public class Canvas : Java.Lang.Object {
        private readonly SKCanvas _canvas;

        public Canvas(Bitmap bitmap) {
            _canvas = new SKCanvas(bitmap.SkBitmap);
        }

        /// <summary>
        /// paint is ignored here; Android applies its alpha, filtering and transfer mode to the
        /// drawing.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) {
            _canvas.DrawBitmap(bitmap.SkBitmap, left, top);
        }

        protected override void Dispose(bool disposing) {
            _canvas.Dispose();
        }
    }

    public class Paint : Java.Lang.Object {
    }

    public struct Color {
        private readonly int _argb;

        public Color(int argb) {
            _argb = argb;
        }

        public static Color Transparent => new Color(0);

        public int ToArgb() => _argb;
    }
}
