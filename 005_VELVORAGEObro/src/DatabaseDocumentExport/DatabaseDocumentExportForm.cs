/*
 * A dialog that binds its date picker to the controller's ArchiveToDate and runs ExportCommand
 * from OK. The controller's progress events show the progress form and close this dialog.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.DatabaseDocumentExport;

public partial class DatabaseDocumentExportForm : XtraForm
{
	public DatabaseDocumentExportForm(DatabaseDocumentExportController controller, ProgressForm progressForm)
	{
		InitializeComponent();
		gbDateTimePickerToDate.DataBindings.Add("EditValue", controller, "ArchiveToDate", true);
		// WriteValue pushes each edit to the controller at once.
		gbDateTimePickerToDate.EditValueChanged += (_, __) => gbDateTimePickerToDate.DataBindings[0].WriteValue();
		simpleButtonCancel.Click += (_, __) => Close();
		controller.BeginProgress += (_, __) => progressForm.Show();
		controller.EndProgress += (_, __) => Close();
		new ButtonCommandInitializer(simpleButtonExport, controller.ExportCommand, null);
	}
}
