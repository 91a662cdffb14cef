/*
 * Defines the image processing status codes and the blob container, folder and extension names
 * that BlobStorageHelper uses to build image paths.
 */
namespace SharedLib
{
    public enum ImageProcessingStatus
    {
        NotProcessed = 0,
        Processing = 100,
        Processed = 200,
        Error = 400
    }

    public static class SharedConstants
    {
        public static class BlobStorage
        {
            public const string ColumnImageContainer = "lookatimages";
            public const string PhotoFramesContainer = "photoFrames";
            public const string PostcardContainer = "postcard";
            public const string PreviewOverlaysContainer = "preview-overlays";
            public const string MediaContainer = "media";
            /// <summary>
            /// BlobStorageHelper puts this folder or FilteredImagesFodler as the first segment of
            /// every image path.
            /// </summary>
            public const string OriginalImagesFolder = "unprocessed";
            public const string FilteredImagesFodler = "processed";
            public const string QuaroZoImageExtenstion = ".jpeg";
            /// <summary>
            /// Equals ColumnImageContainer and OriginalImagesFolder joined with a slash.
            /// </summary>
            public const string OriginalImagesPath = "lookatimages/unprocessed";
        }
    }
}
