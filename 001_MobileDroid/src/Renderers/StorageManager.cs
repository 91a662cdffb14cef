/*
 * Stores photos and frame overlays in four folders under the external Pictures directory. Each
 * folder path is resolved on first use, created if absent, and cached. Save writes a JPEG to the
 * main gallery folder. SaveFullSizedImage writes to the HQ folder, first drawing a frame over the
 * photo if SaveFrameForFullSizedImage earlier stored one under the same Guid. SaveFrame and
 * CheckOrSaveDefaultFrames write PNG frames into per-column subfolders, prefixed "rot_" for
 * portrait, and GetSavedFrames reads them back filtered by that prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Droid.Helpers;
using Mobile.Interfaces;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Java.IO;
using Java.Text;
using Java.Util;
using Plugin.CurrentActivity;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;

[assembly: Xamarin.Forms.Dependency(typeof(Mobile.Droid.Renderers.StorageManager))]

namespace Mobile.Droid.Renderers {
    public class StorageManager : IStorageManager {
        private const string GALLERY_DIR = "QuaroZo";
        private const string GALLERY_DIR_HQ = "QuaroZoHQ";
        private const string FRAMES_DIR = "QuaroZoFrames";
        private const string GALLERY_DIR_FRAMES_FOR_HQ_IMAGES = ".QuaroZoFramesForHqImages";

        /// <summary>
        /// Maps each frame name in Const.Frames to a drawable resource id; CheckOrSaveDefaultFrames
        /// indexes it directly, so a name without an entry here throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, int> _frameResources = new Dictionary<string, int> {
            { "Demo_Day", Resource.Drawable.Demo_Day }
        };

        /// <summary>
        /// Second resolution: two saves of the same Guid and edited flag within one second get the
        /// same name, and the later write replaces the earlier file.
        /// </summary>
        readonly SimpleDateFormat formatter = new SimpleDateFormat("yyyyMMddHHmmss");
        
        /// <summary>
        /// Cached absolute folder paths, filled by the path properties below; null or empty means
        /// not yet resolved.
        /// </summary>
        private string _galleryPath,
            _galleryPathHQ,
            _framesPath,
            _framesForHqImagesPath;

        /// <summary>
        /// Portrait frame folders carry "rot_" before the column id, e.g. column "c1" in portrait
        /// becomes folder "rot_c1".
        /// </summary>
        private string GetPortraitIdentifier(bool portrait) {
            return portrait ? "rot_" : string.Empty;
        }

        /// <summary>
        /// Tests only the last '/' segment, so ".../rot_c1" is portrait while the "default" folder
        /// counts as landscape.
        /// </summary>
        private bool PortraitFilter(string path) {
            return path.Split('/').Last().StartsWith("rot_");
        }

        /******** PUBLIC METHODS ********/

        public async Task<string> Save(byte[] bytes, Guid fullSizeImageGuid, bool edited) {
            // Name is quarozo_{guid}_{stamp}[e].jpg; FileMode.Create replaces any file already at
            // that path.
            Date date = new Date();
            // If there's an edited AND unedited version, we tag the edit with "e" for later identification
            string filePath = string.Format("{0}/quarozo_{1}_{2}{3}.jpg",
                GalleryPath,
                fullSizeImageGuid,
                formatter.Format(date),
                edited ? "e" : string.Empty);

            using (FileStream outStream = new FileStream(filePath, FileMode.Create)) {
                await outStream.WriteAsync(bytes, 0, bytes.Length);
            }

            GalleryAdd(filePath, "");

            return filePath;
        }

        /// <summary>
        /// Same naming scheme as Save, but written to the HQ folder.
        /// </summary>
        public async Task<string> SaveFullSizedImage(byte[] bytes, Guid fullSizeImageGuid, bool edited) {
            Date date = new Date();
            // If there's an edited AND unedited version, we tag the edit with "e" for later identification
            string filePath = string.Format("{0}/quarozo_{1}_{2}{3}.jpg",
                GalleryPathHQ,
                fullSizeImageGuid,
                formatter.Format(date),
                edited ? "e" : string.Empty);

            // Non-null only if SaveFrameForFullSizedImage already stored a frame for this Guid.
            var frameForImagePath = GetSavedFrameForHqImage(fullSizeImageGuid);
            if (!string.IsNullOrEmpty(frameForImagePath)) {
                // InMutable lets the Canvas below draw onto the decoded photo in place.
                var bm = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length, new BitmapFactory.Options { InMutable = true });                
                // The frame is stretched to the photo's exact width and height, ignoring aspect
                // ratio, then drawn from the top-left corner over the photo.
                using (Bitmap frame = BitmapFactory.DecodeFile(frameForImagePath, new BitmapFactory.Options { InMutable = true }))
                using (Bitmap resizedOverlay = Bitmap.CreateScaledBitmap(frame, bm.Width, bm.Height, false))
                using (var canvas = new Canvas(bm)) {
                    canvas.DrawBitmap(resizedOverlay, 0f, 0f, null);
                }

                using (var stream = new MemoryStream()) {
                    // The composited photo is re-encoded at full JPEG quality and replaces bytes;
                    // without a frame the original bytes are written unchanged.
                    await bm.CompressAsync(Bitmap.CompressFormat.Jpeg, 100, stream);
                    bytes = stream.ToArray();
                }
                bm.Dispose();
            }

            using (FileStream outStream = new FileStream(filePath, FileMode.Create)) {
                await outStream.WriteAsync(bytes, 0, bytes.Length);
            }

            GalleryAdd(filePath, "");

            return filePath;
        }

        /// <summary>
        /// The frame file is named by the Guid alone, with no extension. If one already exists it
        /// is returned untouched, so a later frame for the same Guid is ignored.
        /// </summary>
        public async Task<string> SaveFrameForFullSizedImage(byte[] bytes, Guid fullSizeImageGuid) {
            var dir = new Java.IO.File(GalleryPathFramesForHqImages);
            if (!dir.Exists()) {
                dir.Mkdirs();
            }

            string filePath = $"{dir.AbsolutePath}/{fullSizeImageGuid}";

            if (System.IO.File.Exists(filePath)) {
                return filePath;
            }

            // CreateNew throws if the file appears between the existence check and this open.
            using (var stream = new FileStream(filePath, FileMode.CreateNew)) {
                var bitmap = await bytes.GetBitmap();
                bitmap.Compress(Bitmap.CompressFormat.Png, 95, stream);
            }

            return filePath;
        }

        private string GetSavedFrameForHqImage(Guid fullSizedImageGuid) {
            var framePath = string.Format("{0}/{1}", GalleryPathFramesForHqImages, fullSizedImageGuid);
            return System.IO.File.Exists(framePath) ? framePath : null;
        }

        /// <summary>
        /// Writes to FramesPath/[rot_]columnId/fileName; an existing file is kept and its path
        /// returned without rewriting it.
        /// </summary>
        public async Task<string> SaveFrame(byte[] bytes, string fileName, string columnId, bool portrait) {
            Java.IO.File dir = new Java.IO.File(FramesPath, GetPortraitIdentifier(portrait) + columnId);
            if (!dir.Exists()) {
                dir.Mkdirs();
            }

            string filePath = dir.AbsolutePath + "/" + fileName;
            if (System.IO.File.Exists(filePath)) {
                return filePath;
            }

            using (var stream = new FileStream(filePath, FileMode.CreateNew)) {
                var bitmap = await bytes.GetBitmap();
                bitmap.Compress(Bitmap.CompressFormat.Png, 95, stream);
            }

            return filePath;
        }

        /// <summary>
        /// Checks only that the column folder exists, not that it holds any frames.
        /// </summary>
        public bool CheckColumnFramesExist(string columnId, bool portrait) {
            return Directory.Exists(FramesPath + "/" + GetPortraitIdentifier(portrait) + columnId);
        }

        /// <summary>
        /// Copies bundled drawable frames into FramesPath/default once; files already present are
        /// skipped, so repeated calls only re-check existence.
        /// </summary>
        public async Task CheckOrSaveDefaultFrames() {
            var frameDir = new Java.IO.File(FramesPath, "default");
            if (!frameDir.Exists()) {
                frameDir.Mkdirs();
            }

            foreach (var frame in Const.Frames) {
                var framePath = frameDir.AbsolutePath + "/" + frame + ".png";
                if (!System.IO.File.Exists(framePath)) {
                    var bitmap = await BitmapFactory.DecodeResourceAsync(Application.Context.Resources, _frameResources[frame]);
                    using (var stream = new FileStream(framePath, FileMode.CreateNew)) {
                        bitmap.Compress(Bitmap.CompressFormat.Png, 95, stream);
                    }
                }
            }
        }

        public void GalleryAdd(string filePath, string albumName = "") {
            // Falls back to the application context when no activity is current.
            var activity = CrossCurrentActivity.Current.Activity ?? Application.Context;

            // The file is reported to the media scanner twice: a direct scan request here and the
            // scan broadcast below.
            MediaScannerConnection.ScanFile(activity, new[] { filePath }, null, null);

            Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
            Uri contentUri = Uri.FromFile(new Java.IO.File(filePath));
            mediaScanIntent.SetData(contentUri);

            activity.SendBroadcast(mediaScanIntent);
        }

        /// <summary>
        /// Lists every file in the main gallery folder only, not the HQ folder, with no extension
        /// filter.
        /// </summary>
        public IEnumerable<string> GetGalleryImages() {
            return Directory.EnumerateFiles(GalleryPath);
        }

        public IEnumerable<string> GetSavedFrames(bool portrait) {
            var files = new List<string>();

            // Only direct subfolders of FramesPath are searched; files lying in FramesPath itself
            // are not returned.
            foreach (var dir in Directory.EnumerateDirectories(FramesPath).Where(x =>
                portrait ? PortraitFilter(x) : !PortraitFilter(x))) {
                files.AddRange(Directory.EnumerateFiles(dir, "*.png"));
            }

            return files;
        }

        /// <summary>
        /// Returns false instead of throwing when there is nothing to delete.
        /// </summary>
        public bool DeleteFile(string fileName) {
            var exist = System.IO.File.Exists(fileName);
            if (!exist)
                return false;

            System.IO.File.Delete(fileName);
            return true;
        }

        /******** FILE ********/

        public string FramesPath {
            // Resolved once, then served from the cached field on later reads.
            get {
                if (!string.IsNullOrEmpty(_framesPath)) {
                    return _framesPath;
                }

                var root = new Java.IO.File(
                    new Java.IO.File(
                        Environment.ExternalStorageDirectory,
                        Environment.DirectoryPictures), FRAMES_DIR);
                if (!root.Exists()) {
                    root.Mkdirs();
                }

                return _framesPath = root.AbsolutePath;
            }
        }

        public string GalleryPath {
            get {
                if (!string.IsNullOrEmpty(_galleryPath)) {
                    return _galleryPath;
                }

                var root = new Java.IO.File(
                    new Java.IO.File(
                        Environment.ExternalStorageDirectory,
                        Environment.DirectoryPictures), GALLERY_DIR);
                if (!root.Exists()) {
                    root.Mkdirs();
                }

                return _galleryPath = root.AbsolutePath;
            }
        }

        public string GalleryPathHQ {
            get {
                if (!string.IsNullOrEmpty(_galleryPathHQ)) {
                    return _galleryPathHQ;
                }

                var root = new Java.IO.File(
                    new Java.IO.File(
                        Environment.ExternalStorageDirectory,
                        Environment.DirectoryPictures), GALLERY_DIR_HQ);
                if (!root.Exists()) {
                    root.Mkdirs();
                }

                return _galleryPathHQ = root.AbsolutePath;
            }
        }

        /// <summary>
        /// The leading dot in this folder name marks it hidden by Unix convention.
        /// </summary>
        public string GalleryPathFramesForHqImages {
            get {
                if (!string.IsNullOrEmpty(_framesForHqImagesPath)) {
                    return _framesForHqImagesPath;
                }

                var root = new Java.IO.File(
                    new Java.IO.File(
                        Environment.ExternalStorageDirectory,
                        Environment.DirectoryPictures), GALLERY_DIR_FRAMES_FOR_HQ_IMAGES);
                if (!root.Exists()) {
                    root.Mkdirs();
                }

                return _framesForHqImagesPath = root.AbsolutePath;
            }
        }
    }
}
