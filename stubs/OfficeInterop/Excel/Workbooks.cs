// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; the open workbooks.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly List<Workbook> workbooks = new List<Workbook>();

        public Workbook Open(string filename)
        {
            var workbook = new Workbook(filename);
            workbooks.Add(workbook);
            return workbook;
        }
    }
}
