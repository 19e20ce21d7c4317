// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the file formats an item is saved in.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olMSG,
        olHTML
    }
}
