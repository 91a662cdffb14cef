namespace SharedLib.Models
{ 
    public class ProcessingInfoDto
    {
        /// <summary>
        /// Empty string means show the unprocessed image; null means done, showing the processed
        /// one.
        /// </summary>
        public string FiltersString { get; set; }  // "" when showing unprocessed image, null when done showing processed image.

        public int Rotation { get; set; }
    }
} 
