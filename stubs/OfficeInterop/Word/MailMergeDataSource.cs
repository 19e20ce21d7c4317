// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the data source of a mail merge.
namespace Microsoft.Office.Interop.Word
{
    public class MailMergeDataSource
    {
        public int FirstRecord { get; set; }

        public int LastRecord { get; set; }
    }
}
