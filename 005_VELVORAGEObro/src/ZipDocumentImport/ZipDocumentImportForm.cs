/*
 * Builds the import dialog and connects it to the view model and the controller. The date and the
 * delete check box write into the view model as they change, BeginProgress shows the progress
 * form, and the import button hands controller.Import to RunImport.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.ZipDocumentImport
{
    /// <summary>
    /// Imports the documents of the zip archive into the database document store: from which date,
    /// whether imported files are deleted, and the start button; the progress shows meanwhile.
    /// </summary>
    public class ZipDocumentImportForm : XtraForm
    {
        private DateEdit dateEditVon;
        private CheckEdit checkEditLöschen;
        private SimpleButton simpleButtonImport;
        private SimpleButton simpleButtonSchließen;

        public ZipDocumentImportForm(ZipDocumentImportController controller, ZipDocumentImportViewModel viewModel, ProgressForm progressForm)
        {
            InitializeComponent();
            // Set before any handler is attached, so the controller already holds this view model
            // when a click can call Import.
            controller.ViewModel = viewModel;
            // With OnPropertyChanged, each edit reaches the view model at once, so a cleared date
            // is already null when the click handler checks HasValue.
            dateEditVon.DataBindings.Add("EditValue", viewModel, nameof(viewModel.ImportFromDate), true, DataSourceUpdateMode.OnPropertyChanged);
            checkEditLöschen.DataBindings.Add("EditValue", viewModel, nameof(viewModel.DeleteSuccessfullyImported), true, DataSourceUpdateMode.OnPropertyChanged);
            // Show(this) makes this dialog the owner of the progress form.
            viewModel.BeginProgress += (_, __) => progressForm.Show(this);
            simpleButtonImport.Click += (_, __) =>
            {
                // Without a date nothing is imported.
                if (viewModel.ImportFromDate.HasValue)
                    viewModel.RunImport(controller.Import);
            };
        }

        private void InitializeComponent()
        {
            dateEditVon = new DateEdit();
            checkEditLöschen = new CheckEdit();
            simpleButtonImport = new SimpleButton();
            simpleButtonSchließen = new SimpleButton();
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            SuspendLayout();
            dateEditVon.Name = "dateEditVon";
            dateEditVon.Dock = DockStyle.Top;
            checkEditLöschen.Name = "checkEditLöschen";
            checkEditLöschen.Text = "Erfolgreich importierte Dateien aus der Zip-Ablage löschen";
            checkEditLöschen.Dock = DockStyle.Top;
            simpleButtonImport.Name = "simpleButtonImport";
            simpleButtonImport.Text = "Importieren";
            simpleButtonSchließen.Name = "simpleButtonSchließen";
            simpleButtonSchließen.Text = "Schließen";
            simpleButtonSchließen.DialogResult = DialogResult.Cancel;
            panelButtons.Controls.Add(simpleButtonSchließen);
            panelButtons.Controls.Add(simpleButtonImport);
            Controls.Add(checkEditLöschen);
            Controls.Add(dateEditVon);
            Controls.Add(new LabelControl { Text = "Dokumente importieren ab", Dock = DockStyle.Top });
            Controls.Add(panelButtons);
            CancelButton = simpleButtonSchließen;
            Name = "ZipDocumentImportForm";
            Text = "Zip-Dokumente importieren";
            Size = new System.Drawing.Size(420, 180);
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
