// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a range of a worksheet, addressed like "R5".
namespace Microsoft.Office.Interop.Excel
{
    public class Range
    {
        public Range this[object cell] => new Range();
        public object Value { get; set; }
    }
}
