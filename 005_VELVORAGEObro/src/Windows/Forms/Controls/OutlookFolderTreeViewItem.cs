/*
 * A tree list item that carries an Outlook folder's EntryID and item type alongside its display
 * name. Both values are fixed when the item is constructed.
 */
using Microsoft.Office.Interop.Outlook;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.Utils;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class OutlookFolderTreeViewItem : TreeListViewItem
    {
        public readonly string EntryID;
        public readonly OlItemType OlItemType;

        public OutlookFolderTreeViewItem(string name, string entryID, OlItemType type) : base(name)
        {
            EntryID = entryID;
            OlItemType = type;
        }
    }
}
