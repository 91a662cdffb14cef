/*
 * Reports the processing status of one image identified by its Guid.
 */
using System;

namespace SharedLib.Models
{
    public class QuaroZoImgProcessedDto
    {
        public Guid ImageGuid { get; set; }

        public ImageProcessingStatus ImageProcessingStatus { get; set; }
    }
}
