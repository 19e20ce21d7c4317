// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a worksheet that keeps the values written to its cells.
namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet : _Worksheet
    {
        public Worksheet()
        {
            Range = new Range(this, null);
        }

        public Range Range { get; }
    }
}
