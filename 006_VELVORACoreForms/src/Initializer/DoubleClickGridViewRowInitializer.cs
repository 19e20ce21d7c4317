/*
 * Runs a command with the focused row's object when the user double-clicks inside a data row of a
 * grid view. Double-clicks on headers or empty areas do nothing.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Windows.Input;
using VELVORA.Core.Commands;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;

namespace VELVORA.Core.Forms.Initializer {
    public class DoubleClickGridViewRowInitializer {
        private readonly GridView gridView;
        private readonly ICommand command;

        public DoubleClickGridViewRowInitializer(GridView gridView, ICommand command) {
            this.command = command;
            this.gridView = gridView;
            gridView.DoubleClick += GridView_DoubleClick;
        }

        private void GridView_DoubleClick(object sender, EventArgs e) {
            if (IsClickInRow(e)) {
                // Takes the focused row rather than the row under the pointer, and passes it to
                // Command.Execute together with the command.
                var o = GetFocusedRow();
                Command.Execute(command, o);
            }
        }

        private object GetFocusedRow() {
            return gridView.GetRow(gridView.FocusedRowHandle);
        }

        private bool IsClickInRow(EventArgs e) {
            // The DoubleClick arguments are cast to DXMouseEventArgs to get the pointer position
            // for the hit test.
            var ee = (DXMouseEventArgs)e;
            return gridView.CalcHitInfo(ee.Location).InDataRow;
        }
    }
}
