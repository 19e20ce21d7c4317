/*
 * Lets the Up and Down keys open a lookup editor's dropdown. On the first Enter of an editor built
 * from the repository item, the handler detaches itself and hooks PreviewKeyDown on that editor,
 * unless the editor sits in a grid.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace VELVORA.Core.Forms.Initializer
{
    public class PopUpLookUpEditByArrowKeyInitializer
    {
        private readonly RepositoryItemPopupBase repository;

        public PopUpLookUpEditByArrowKeyInitializer(RepositoryItemLookUpEditBase repository)
        {
            this.repository = repository;
            repository.Enter += Repository_Enter;
        }

        private void Repository_Enter(object sender, EventArgs e)
        {
            // Because the handler unsubscribes from the shared repository item here, only the
            // first entered editor gets the key handler.
            repository.Enter -= Repository_Enter;
            var edit = (LookUpEditBase)sender;
            if (!(edit.Parent is GridControl)) //In GridControl.Edit, PreviewKeyDown is not triggered when using Up/Down
            {
                edit.PreviewKeyDown -= Edit_PreviewKeyDown;
                edit.PreviewKeyDown += Edit_PreviewKeyDown;
            }
        }

        private void Edit_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var edit = (LookUpEditBase)sender;
            if ((e.KeyData == Keys.Up || e.KeyData == Keys.Down))
            {
                if (!edit.IsPopupOpen)
                {
                    // Opening is posted with BeginInvoke so it runs after the key message is
                    // handled. IsInputKey makes the editor receive the arrow key instead of
                    // treating it as navigation.
                    edit.BeginInvoke(new MethodInvoker(() => { edit.ShowPopup(); }));
                    e.IsInputKey = true;
                }
            }
        }
    }
}
