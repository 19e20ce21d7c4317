using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.Core.Forms {
    /// <summary>
    /// A dialog that shows the data source of its view model in a grid, for the user to look over
    /// before going on: Ok runs the view model's OkCommand and closes with DialogResult.OK, Abbruch
    /// runs its CancelCommand and closes with DialogResult.Cancel.
    /// </summary>
    public partial class GridControlForm : DevExpress.XtraEditors.XtraForm {
        public GridControlForm(IGridControlViewModel viewModel) {
            InitializeComponent();

            gridControl1.DataSource = viewModel.DataSource;
            simpleButtonOk.AddCommand(viewModel.OkCommand);
            simpleButtonAbbruch.AddCommand(viewModel.CancelCommand);
        }
    }
}
