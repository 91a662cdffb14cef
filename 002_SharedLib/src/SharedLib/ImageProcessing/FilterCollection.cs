/*
 * Groups filters active from ApplyTimeStart until ApplyTimeEnd, both HHMM numbers; -1 marks an
 * unset end.
 */
using System.Collections.Generic;

namespace SharedLib.ImageProcessing
{
    class FilterCollection
    {
        public int ApplyTimeStart { set; get; }

        public int ApplyTimeEnd { set; get; } = -1;

        public List<Filter> Filters { set; get; } = new List<Filter>();
    }
}
