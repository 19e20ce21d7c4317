/*
 * Sets a grid column's repository item to read-only by field name. For lookup editors in read-only
 * mode it also removes the buttons and hides the text editor. With readOnly false only the
 * ReadOnly flag is written, and buttons and style stay as they are.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class RepositoryItemReadonlyInitializer
    {
        public RepositoryItemReadonlyInitializer(AutoGridColumnManager manager, string fieldName, bool readOnly)
        {
            RepositoryItem repositoryItem = manager.GetRepositoryItem(fieldName);

            if (readOnly && repositoryItem is RepositoryItemLookUpEditBase)
            {
                ((RepositoryItemLookUpEditBase)repositoryItem).Buttons.Clear();
                (repositoryItem as RepositoryItemLookUpEditBase).TextEditStyle = TextEditStyles.HideTextEditor;
            }

            repositoryItem.ReadOnly = readOnly;
        }
    }
}
