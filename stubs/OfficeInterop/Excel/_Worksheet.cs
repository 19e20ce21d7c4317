// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; a worksheet.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        /// <summary>The whole sheet; its indexer gives the range of a cell address such as "B19".</summary>
        Range Range { get; }
    }
}
