using System;

namespace SharedLib.Models
{ 
    public class QuaroZoImageDto
    {
        public Guid ColumnId { get; set; }

        /// <summary>
        /// Stored as a string, not a Guid; it forms the middle segment of the blob path.
        /// </summary>
        public string UserPhotoCodeGuid { get; set; }  // An individual user could take multiple pictures in just one quarozo. 

        public Guid PhotoGuid { get; set; }  // Each photo has a unique Guid, regardless of image size / quality.
    }
}
