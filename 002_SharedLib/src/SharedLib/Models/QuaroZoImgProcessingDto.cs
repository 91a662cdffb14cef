/*
 * Bundles an image's identity, its processing settings and a blob storage URL.
 */
namespace SharedLib.Models
{
    public class QuaroZoImgProcessingDto
    {
        public QuaroZoImageDto QuaroZoImageDto { get; set; }

        public ProcessingInfoDto ProcessingInfoDto { get; set; }

        public string BlobStorageUrl { get; set; }
    }
}
