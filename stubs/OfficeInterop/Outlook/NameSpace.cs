// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the MAPI namespace of a running Outlook.
namespace Microsoft.Office.Interop.Outlook
{
    public interface NameSpace
    {
        Folders Folders { get; }

        MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore);

        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);

        Recipient CreateRecipient(string RecipientName);

        object GetItemFromID(string EntryIDItem, object EntryIDStore);
    }
}
