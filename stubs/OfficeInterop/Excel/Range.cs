// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a range of a worksheet, addressed like "R5".
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        private readonly Dictionary<object, Range> cells;

        internal Range(Worksheet worksheet, object address)
        {
            Worksheet = worksheet;
            Address = address;
            cells = address == null ? new Dictionary<object, Range>() : null;
        }

        public Worksheet Worksheet { get; }
        public object Address { get; }
        public object Value { get; set; }

        public Range this[object cell]
        {
            get
            {
                Dictionary<object, Range> all = Worksheet.Range.cells;
                if (!all.TryGetValue(cell, out Range range))
                    all.Add(cell, range = new Range(Worksheet, cell));
                return range;
            }
        }
    }
}
