/*
 * Builds and parses blob paths of the form folder/ColumnId/UserPhotoCodeGuid/PhotoGuid.jpeg, where
 * the folder is "processed" for filtered images and "unprocessed" for originals.
 * CreateImageDtoFromPath reverses CreateImageFilePath.
 */
using SharedLib.Models;
using System;

namespace SharedLib.Helpers
{
    public static class BlobStorageHelper
    {
        public static string CreateImageFilePath(QuaroZoImageDto imageDto, bool isFiltered)
        {
            var baseFilePath = CreateBaseImgPath(imageDto);

            return isFiltered ? $"{SharedConstants.BlobStorage.FilteredImagesFodler}/{baseFilePath}" : $"{SharedConstants.BlobStorage.OriginalImagesFolder}/{baseFilePath}";
        }

        public static QuaroZoImageDto CreateImageDtoFromPath(string path)
        {
            // Segment 0 is the folder and is ignored; a path with fewer than four segments makes
            // the indexing throw, and a segment that is not a Guid makes Guid.Parse throw.
            var split = path.Split('/');

            return new QuaroZoImageDto
            {
                ColumnId = Guid.Parse(split[1]),
                UserPhotoCodeGuid = split[2],
                PhotoGuid = Guid.Parse(split[3].Replace(SharedConstants.BlobStorage.QuaroZoImageExtenstion, string.Empty))
            };
        }

        static string CreateBaseImgPath(QuaroZoImageDto imageDto)
        {
            return $"{imageDto.ColumnId}/{imageDto.UserPhotoCodeGuid}/{imageDto.PhotoGuid}{SharedConstants.BlobStorage.QuaroZoImageExtenstion}";
        }
    }
} 
