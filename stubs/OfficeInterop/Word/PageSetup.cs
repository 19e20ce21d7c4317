// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the page setup of a document.
namespace Microsoft.Office.Interop.Word
{
    public class PageSetup
    {
        public WdPaperTray FirstPageTray { get; set; }

        public WdPaperTray OtherPagesTray { get; set; }
    }
}
