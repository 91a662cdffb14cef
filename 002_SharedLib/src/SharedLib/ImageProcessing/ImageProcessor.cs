/*
 * Applies a time-of-day dependent chain of ImageSharp filters to a JPEG and re-encodes it. A
 * filter string holds lines of "HHMM;filter;filter". GetFilterCollections turns each line into a
 * FilterCollection ending at the next line's start, and GetTargetFilterCollection picks the one
 * covering a given HHMM time. ApplyFilter then runs that collection's filters in order. The stream
 * overload takes the time from the photo's EXIF capture time and also rotates; the file overload
 * uses the local clock and overwrites the file.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SixLabors.ImageSharp.Formats.Jpeg;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace SharedLib.ImageProcessing
{
    public static class ImageProcessor
    {
        public static void ApplyFilters(Stream inStream, Stream outStream, string filtersString, int rotation)
        {
            using (var img = Image.Load(inStream))
            {
                // Get DateTimeOriginal exif tag..
                var exifDateTimeOriginal = img.MetaData.ExifProfile?.GetValue(SixLabors.ImageSharp.MetaData.Profiles.Exif.ExifTag.DateTimeOriginal)?.Value
                    ?? throw new Exception("Image does not contain ExifTag.DateTimeOriginal!");

                 var dt = DateTime.ParseExact(exifDateTimeOriginal.ToString(), ImageProcessorConstants.ExifDateTimeFormat, CultureInfo.InvariantCulture);

                // Rotation runs before and regardless of the filters, so an image with no matching
                // collection is still rotated and re-encoded; the int is cast straight to
                // RotateMode.
                img.Mutate(x => x
                     .Rotate((RotateMode)rotation)
                  );

                // Encodes the capture time as HHMM, e.g. 14:05 gives 1405, for comparison with the
                // collection start and end times.
                var targetMilitaryDateTime = dt.Hour * 100 + dt.Minute;

                var targetFilterCollection = GetTargetFilterCollection(filtersString, targetMilitaryDateTime);
                if(targetFilterCollection != null)
                    foreach (var filter in targetFilterCollection.Filters)
                        ApplyFilter(img, filter);

                UpdateImgMetadata(img);

                img.Save(outStream, ImageProcessorConstants.JpegEncoder);
            }
        }

        // Used by azure function. Applies appropriate filters to the image base on the appropriate filter collection.
        public static void ApplyFilters(FileInfo fileInfo, string filtersString)
        {
            // Uses the machine's local clock, not the photo's capture time.
            var now = DateTime.Now;
            var currentMilitaryDateTime = now.Hour * 100 + now.Minute;
            var targetFilterCollection = GetTargetFilterCollection(filtersString, currentMilitaryDateTime);
            // With no matching collection the file is left untouched, not even re-saved with new
            // metadata.
            if (targetFilterCollection == null)
                return;

            using (Image<Rgba32> img = Image.Load(fileInfo.FullName))
            {
                foreach (var filter in targetFilterCollection.Filters)
                    ApplyFilter(img, filter);

                UpdateImgMetadata(img);

                img.Save(fileInfo.FullName, ImageProcessorConstants.JpegEncoder);
            }
        }

        static List<FilterCollection> GetFilterCollections(string filterString)
        {
            var filterCollections = new List<FilterCollection>();

            // String by "\n"..
            var filterStringSplit = filterString.Replace("\r", string.Empty).Replace("\\r", string.Empty).Split(new string[] { ImageProcessorConstants.FilterCollectionSeparator, ImageProcessorConstants.FilterCollectionSeparatorEscaped }, StringSplitOptions.RemoveEmptyEntries); // "\r" is for local testing. Char are sent according to query string standard (i.e. one url line).!

            // Construct filter collections..
            FilterCollection prevFilterCollection = null;
            // Example: "0800;C1.2\n1200\n1800;B1" gives a contrast collection for 800–1200 and a
            // brightness collection for 1800–2400; the filterless 1200 line is not added but still
            // closes the first range.
            for (var i = 0; i < filterStringSplit.Length; i++)
            {
                var filterCollection = new FilterCollection();
                var filterCollectionSplit = filterStringSplit[i].Split(ImageProcessorConstants.FilterSeparator);
                // int.Parse drops leading zeros, so "0800" becomes 800; a non-numeric start
                // throws.
                filterCollection.ApplyTimeStart = int.Parse(filterCollectionSplit[0]);

                // Only the latest added collection can still have end -1, so it closes at this
                // line's start.
                if (prevFilterCollection?.ApplyTimeEnd < 0)
                    prevFilterCollection.ApplyTimeEnd = filterCollection.ApplyTimeStart;

                if (filterCollectionSplit.Length > 1)
                {
                    // Fill out the filter collection..
                    for (var j = 1; j < filterCollectionSplit.Length; j++)
                        // Create filter..
                        filterCollection.Filters.Add(new Filter(filterCollectionSplit[j]));

                    filterCollections.Add(filterCollection);

                    prevFilterCollection = filterCollection;
                }
            }

            // The last collection runs to 2400, covering the rest of the day.
            if (prevFilterCollection?.ApplyTimeEnd < 0)
                prevFilterCollection.ApplyTimeEnd = 2400;

            return filterCollections;
        }

        static void ApplyFilter(Image<Rgba32> img, Filter filter)
        {
            // Filter types outside the enum, from unknown letters, match no case and are skipped.
            switch (filter.FilterType)
            {
                case FilterType.Resize:
                    img.Mutate(x => x.Resize(filter.Width, filter.Height));
                    break;
                case FilterType.Contrast:
                    img.Mutate(x => x.Contrast(filter.Value));
                    break;
               case FilterType.Brightness:
                    img.Mutate(x => x.Brightness(filter.Value));
                    break;
                case FilterType.Saturate:
                    img.Mutate(x => x.Saturate(filter.Value));
                    break;
                case FilterType.GaussianSharpen:
                    img.Mutate(x => x.GaussianSharpen(filter.Value));
                    break;
            }
        }

        static FilterCollection GetTargetFilterCollection(string filtersString, int targetMilitaryDateTime)
        { 
            // Get filter collection based on current military time..
            return GetFilterCollections(filtersString).FirstOrDefault(x => targetMilitaryDateTime >= x.ApplyTimeStart && targetMilitaryDateTime < x.ApplyTimeEnd);
        }

        /// <summary>
        /// Does nothing when the image has no EXIF profile; otherwise fixed Make and Model values
        /// replace the camera's.
        /// </summary>
        static void UpdateImgMetadata(Image<Rgba32> img)
        {
            // Manufacturer..
            img.MetaData.ExifProfile?.SetValue(SixLabors.ImageSharp.MetaData.Profiles.Exif.ExifTag.Make, "Vistapix");

            // Model..
            img.MetaData.ExifProfile?.SetValue(SixLabors.ImageSharp.MetaData.Profiles.Exif.ExifTag.Model, "L@1");
        }
    }
}
