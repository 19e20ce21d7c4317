/*
 * Shows the controller's data source in a grid of check boxes and names, and hands loading, Ok and
 * Cancel over to the controller.
 */
namespace VELVORA.Core.Forms {
    public partial class TableCheckIdForm : DevExpress.XtraEditors.XtraForm {
        public TableCheckIdForm(TableCheckIdController controller) {
            InitializeComponent();

            Controller = controller;

            // Loading waits until the form is first shown.
            Shown += (_, __) => Controller.Load();

            gridControl1.DataSource = Controller.DataSource;
            simpleButton1.Click += (_, __) => Controller.Ok();
            simpleButton2.Click += (_, __) => Controller.Cancel();
        }

        private readonly TableCheckIdController Controller;
    }
}
