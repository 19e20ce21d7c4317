// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a worksheet.
namespace Microsoft.Office.Interop.Excel
{
    public class Worksheet : _Worksheet
    {
        public Range Range { get; } = new Range();
    }
}
