/*
 * Extension methods converting between Android bitmaps and byte arrays: a bitmap is JPEG-encoded
 * into an in-memory buffer, and bytes are decoded back, optionally into a mutable bitmap.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using Android.Runtime;
using Android.Views;

namespace Mobile.Droid.Helpers
{
    public static class BitmapHelperExtension
    {
        public static async Task<byte[]> GetBytes(this Bitmap bitmap, int quality)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, quality, stream);
                return stream.ToArray();
            }
        }

        public static async Task<Bitmap> GetBitmap(this byte[] bytes)
        {
            return await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length);
        }

        public static async Task<Bitmap> GetBitmapForDrawing(this byte[] bytes)
        {
            // InMutable lets a Canvas draw onto the result; InSampleSize 1 decodes at full
            // resolution.
            var input = new BitmapFactory.Options() { InSampleSize = 1, InMutable = true};
            return await BitmapFactory.DecodeByteArrayAsync(bytes, 0, bytes.Length, input);
        }
    }
}
