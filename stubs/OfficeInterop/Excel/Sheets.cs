// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the sheets of a workbook, by name; a sheet is made when first asked for.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Sheets
    {
        private readonly Dictionary<object, Worksheet> sheets = new Dictionary<object, Worksheet>();

        public object this[object index]
        {
            get
            {
                if (!sheets.TryGetValue(index, out Worksheet sheet))
                    sheets.Add(index, sheet = new Worksheet());
                return sheet;
            }
        }
    }
}
