/*
 * Builds the editor in code and leaves the work to the view model. The three buttons run its
 * commands or close the form, and the grid follows the view model through PropertyChanged. The
 * file toolbar is set up by a BarControlFileInitializer given the view model, the bar manager and
 * the dock control, and the form keeps no reference to it. An Exported event closes the form, and
 * Dispose detaches the PropertyChanged handler and disposes the bar manager.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid;
using VELVORA.GEObüro.XRechnungEditor.Initializers;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.XRechnungEditor
{
    /// <summary>
    /// Editor for one e-invoice from the document store: the invoice's fields in a property grid,
    /// its accompanying files in a toolbar, and buttons to save, to save and export, and to close.
    /// </summary>
    public class XRechnungEditorForm : XtraForm
    {
        private readonly BarManager barManager;
        private readonly StandaloneBarDockControl barControlFiles;
        private readonly SimpleButton buttonSave;
        private readonly SimpleButton buttonSaveAndExport;
        private readonly SimpleButton buttonClose;

        public XRechnungEditorViewModel ViewModel { get; }

        public PropertyGridControl PropertyGridControlXRechnung { get; }

        public XRechnungEditorForm(XRechnungEditorViewModel viewModel)
        {
            ViewModel = viewModel;

            Text = "E-Rechnung bearbeiten";
            Width = 900;
            Height = 700;
            StartPosition = FormStartPosition.CenterParent;

            PropertyGridControlXRechnung = new PropertyGridControl { Name = "propertyGridControlXRechnung", Dock = DockStyle.Fill };
            barControlFiles = new StandaloneBarDockControl { Name = "barControlFiles", Dock = DockStyle.Top, Height = 30 };
            // Setting Form makes this form the manager's host. The standalone dock control is
            // linked to the same manager, which lets bars be docked into it.
            barManager = new BarManager { Form = this };
            barControlFiles.Manager = barManager;

            buttonSave = new SimpleButton { Name = "buttonSave", Text = "Speichern", Width = 120 };
            buttonSaveAndExport = new SimpleButton { Name = "buttonSaveAndExport", Text = "Speichern und exportieren", Width = 180 };
            // Schließen also carries DialogResult.Cancel and serves as CancelButton, so Esc and
            // the button both close with Cancel.
            buttonClose = new SimpleButton { Name = "buttonClose", Text = "Schließen", Width = 120, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow, the bar reads Speichern, Speichern und exportieren, Schließen
            // from left to right.
            buttons.Controls.AddRange(new Control[] { buttonClose, buttonSaveAndExport, buttonSave });

            // The grid is added first and so docks last, filling the space between the file bar at
            // the top and the buttons at the bottom.
            Controls.Add(PropertyGridControlXRechnung);
            Controls.Add(barControlFiles);
            Controls.Add(buttons);
            CancelButton = buttonClose;

            buttonSave.Click += (_, __) => ViewModel.SaveCommand.Execute(null);
            buttonSaveAndExport.Click += (_, __) => ViewModel.SaveAndExportCommand.Execute(null);
            buttonClose.Click += (_, __) => Close();

            // The grid shows the invoice that the view model loads once the document id is set.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.Exported += (_, __) => Close();
            new BarControlFileInitializer(ViewModel, barManager, barControlFiles);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(XRechnungEditorViewModel.XRechnungData))
            {
                // Each new XRechnungData object replaces the one the grid edits.
                PropertyGridControlXRechnung.SelectedObject = ViewModel.XRechnungData;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handler means the view model, which is passed in from outside, no
                // longer holds this form.
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                barManager.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
