/*
 * Runs an executor with a table name and the editor's integer EditValue when the user
 * double-clicks a popup editor. A double-click that follows a press of one of the editor's buttons
 * is skipped. The flag is set by ButtonPressed and reset by the next double-click or by CloseUp.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms.Initializer {
    public class ExecuteByDoubleClickOnRepositoryItemInitializer {
        private readonly IExecutor executor;
        private bool isButtonClick;
        private readonly string tabellenName;

        public ExecuteByDoubleClickOnRepositoryItemInitializer(RepositoryItemPopupBase item, IExecutor executor, string tabellenName) {
            this.tabellenName = tabellenName;
            this.executor = executor;
            item.ButtonPressed += (_, __) => isButtonClick = true;
            item.DoubleClick += item_DoubleClick;
            item.CloseUp += (_, __) => { isButtonClick = false; };
        }

        private void item_DoubleClick(object sender, System.EventArgs e) {
            if (!isButtonClick) {
                Execute((PopupBaseEdit)sender, tabellenName);
            }
            // The flag is reset after every double-click, so only the first double-click after a
            // button press is suppressed.
            isButtonClick = false;
        }

        private void Execute(PopupBaseEdit edit, string tabellenName) {
            // A value that is not a boxed int, such as null or a string, gives a null id.
            var id = edit.EditValue as int?;
            // Without an executor the double-click does nothing.
            executor?.Execute(tabellenName, id);
        }
    }
}
