// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the default folders of a store.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderDeletedItems
    }
}
