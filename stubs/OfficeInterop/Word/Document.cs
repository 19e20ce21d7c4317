// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; a document.
namespace Microsoft.Office.Interop.Word
{
    public class Document
    {
        public string FullName { get; set; }

        public bool Saved { get; set; } = true;

        public PageSetup PageSetup { get; } = new PageSetup();

        public Application Application { get; set; }

        public MailMerge MailMerge { get; } = new MailMerge();

        public Range Content { get; set; }

        /// <summary>
        /// Empty here, unlike Word, which writes the file; the other SaveAs forms,
        /// ExportAsFixedFormat, PrintOutOld and Close also do nothing.
        /// </summary>
        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
            ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter, ref object encoding,
            ref object insertLineBreaks, ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
        }

        /// <summary>
        /// The older signature, as Word 2000 (version 9) offers it.
        /// </summary>
        public void SaveAs2000(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
            ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended, ref object embedTrueTypeFonts,
            ref object saveNativePictureFormat, ref object saveFormsData, ref object saveAsAOCELetter)
        {
        }

        /// <summary>
        /// The short form that leaves every other option at Word's default.
        /// </summary>
        public void SaveAs(object fileName, object fileFormat = null)
        {
        }

        public void ExportAsFixedFormat(string outputFileName, WdExportFormat exportFormat)
        {
        }

        public void PrintOutOld(ref object background, ref object append, ref object range, ref object outputFileName,
            ref object from, ref object to, ref object item, ref object copies, ref object pages, ref object pageType,
            ref object printToFile, ref object collate, ref object activePrinterMacGX, ref object manualDuplexPrint)
        {
        }

        /// <summary>
        /// Always 0 here; Word returns the requested count, such as the number of pages.
        /// </summary>
        public int ComputeStatistics(WdStatistic statistic, ref object includeFootnotesAndEndnotes)
        {
            return 0;
        }

        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }
}
