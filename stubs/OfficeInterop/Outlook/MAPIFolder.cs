// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a folder.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MAPIFolder
    {
        string Name { get; }

        string EntryID { get; }

        string FolderPath { get; }

        OlItemType DefaultItemType { get; }

        Folders Folders { get; }

        Items Items { get; }

        Application Application { get; }
    }
}
