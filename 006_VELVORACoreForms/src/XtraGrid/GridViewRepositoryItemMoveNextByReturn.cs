/*
 * Watches each popup editor a grid view shows, but only when ReturnTabTranslation is set at
 * Subscribe time. After the popup closes with an entry chosen, it sends a Tab key so focus moves
 * on. CloseUp with mode Normal records the choice and Closed acts on it; the flag is reset
 * whenever a new popup editor is shown.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.XtraGrid
{
    public class GridViewRepositoryItemMoveNextByReturn
    {
        public static bool ReturnTabTranslation;

        private GridView view;
        private bool eintragAusgewählt;

        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            // The static switch is read only here, so changing it later does not affect views
            // already subscribed.
            if (ReturnTabTranslation)
            {
                view.ShownEditor -= View_ShownEditor;
                view.ShownEditor += View_ShownEditor;
            }
        }

        [ExcludeFromCodeCoverage]
        private void View_ShownEditor(object sender, EventArgs e)
        {
            view = sender as GridView;
            if (view == null)
                return;

            PopupBaseEdit popUpEdit = view.ActiveEditor as PopupBaseEdit;
            if (popUpEdit == null)
                return;

            eintragAusgewählt = false;
            popUpEdit.CloseUp -= Edit_CloseUp;
            popUpEdit.CloseUp += Edit_CloseUp;
            popUpEdit.Closed -= Edit_Closed;
            popUpEdit.Closed += Edit_Closed;
        }

        private void Edit_Closed(object sender, ClosedEventArgs e)
        {
            if (eintragAusgewählt)
            {
                SendKeys.SendWait("{TAB}");
            }
        }

        private void Edit_CloseUp(object sender, CloseUpEventArgs e)
        {
            // Other close modes, such as Cancel, leave the flag false, so no Tab is sent.
            if (e.CloseMode == PopupCloseMode.Normal)
            {
                eintragAusgewählt = true;
            }
        }
    }
}
