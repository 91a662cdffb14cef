/*
 * Parses one filter token such as "C1.2", "GS0.5" or "R800x600" into a type code plus either a
 * float value or a width and height.
 */
using System;
using System.Linq;

namespace SharedLib.ImageProcessing
{
    enum FilterType : int
    {
        Resize = 'R',
        Contrast = 'C',
        Brightness = 'B',
        Saturate = 'S',
        GaussianSharpen = 'G' << 4 | 'S'  // This way it has it's own key after applying a bit operator. ("> X")
    }

    class Filter
    {
        public Filter(string filterString)
        {
            // The letters before the first digit name the filter; a token with no digit makes
            // First throw.
            var firstDigitIndex = filterString.IndexOf(filterString.First(x => char.IsDigit(x)));
            var filterTypeString = filterString.Substring(0, firstDigitIndex);
            var value = filterString.Substring(firstDigitIndex, filterString.Length - filterTypeString.Length);
            var filterTypeInt = 0;

            // Convert filter string type to int.
            foreach (var c in filterTypeString.ToUpper())
            {
                // Each letter shifts the earlier ones four bits left, so "GS" gives ('G' << 4) |
                // 'S' = 1139, which is GaussianSharpen. Lowercase works after ToUpper, and unknown
                // letters give an undefined enum value.
                filterTypeInt <<= 4;
                filterTypeInt |= c;
            }

            FilterType = (FilterType)filterTypeInt;

            var split = value.Split(ImageProcessorConstants.WidthHeightSeparators);
            if (split.Length == 1)
            {
                // Commas become dots, so "1,2" and "1.2" both read as 1.2 in any culture.
                Value = float.Parse(split[0].Replace(',', '.'), System.Globalization.NumberStyles.Float,
                                              System.Globalization.CultureInfo.InvariantCulture);
                return;
            }

            Width = int.Parse(split[0]);
            Height = int.Parse(split[1]);
        }

        public FilterType FilterType { set; get; }

        public float Value { set; get; }

        public int Width { set; get; }

        public int Height { set; get; }
    }
}
