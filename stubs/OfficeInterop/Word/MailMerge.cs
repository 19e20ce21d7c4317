// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the mail merge of a document.
namespace Microsoft.Office.Interop.Word
{
    public class MailMerge
    {
        public MailMergeDataSource DataSource { get; } = new MailMergeDataSource();

        public WdMailMergeDestination Destination { get; set; }

        public bool MailAsAttachment { get; set; }

        public string MailAddressFieldName { get; set; }

        public string MailSubject { get; set; }

        public bool SuppressBlankLines { get; set; }

        /// <summary>
        /// The older signature, as Word 2000 (version 9) offers it.
        /// </summary>
        public void OpenDataSource2000(string name, ref object format, ref object confirmConversions, ref object readOnly,
            ref object linkToSource, ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate,
            ref object revert, ref object writePasswordDocument, ref object writePasswordTemplate, ref object connection,
            ref object sqlStatement, ref object sqlStatement1)
        {
        }

        public void OpenDataSource(string name, ref object format, ref object confirmConversions, ref object readOnly,
            ref object linkToSource, ref object addToRecentFiles, ref object passwordDocument, ref object passwordTemplate,
            ref object revert, ref object writePasswordDocument, ref object writePasswordTemplate, ref object connection,
            ref object sqlStatement, ref object sqlStatement1, ref object openExclusive, ref object subType)
        {
        }

        /// <summary>
        /// Empty here: no merge runs and no new document appears, whereas Word merges into
        /// Destination; OpenDataSource likewise opens nothing.
        /// </summary>
        public void Execute(ref object pause)
        {
        }
    }
}
