/*
 * Holds the parsing formats, separators and shared JPEG encoder used by Filter and ImageProcessor.
 */
using SixLabors.ImageSharp.Formats.Jpeg;

namespace SharedLib.ImageProcessing
{
    class ImageProcessorConstants
    {
        internal const string ExifDateTimeFormat = "yyyy:MM:dd HH:mm:ss";  // Exif standard..
        /// <summary>
        /// Two characters, a backslash then n, so that lines separated in escaped text still split.
        /// </summary>
        internal const string FilterCollectionSeparatorEscaped = "\\n";  // JSON stringified "\n".
        internal const string FilterCollectionSeparator = "\n" ;
        internal const char FilterSeparator = ';';
        internal static readonly char[] WidthHeightSeparators = { 'x', 'X' }; 
        internal static readonly JpegEncoder JpegEncoder = new JpegEncoder()
        {
            Quality = 92  // I.e. 92 quality..
        }; 
    }
}
