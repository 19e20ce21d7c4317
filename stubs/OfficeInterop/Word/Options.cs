// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; the application options.
namespace Microsoft.Office.Interop.Word
{
    public class Options
    {
        public string DefaultTray { get; set; }

        public bool PrintBackground { get; set; }
    }
}
