/*
 * Builds a wizard window in which all page panels lie stacked in one content panel, and only the
 * panel for the navigation view model's CurrentPage is visible. The form sets CurrentPage itself
 * only in OnShown and after an export that left a file path. Any page change it learns of through
 * PropertyChanged goes to ShowPage, which loads the grid or the summary before revealing the
 * panel. Every button is bound to a view model command, and RefreshCommands makes all six commands
 * raise CanExecuteChanged after each page change or grid edit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.Model.Enums;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.AuftragsexportSN.Forms
{
    /// <summary>
    /// The export wizard: one panel for each wizard page, shown as the navigation view model's
    /// current page changes, with the buttons of the page view models and Zurück, Weiter and
    /// Abbrechen below.
    /// </summary>
    public class MainForm : XtraForm
    {
        private readonly INavigationViewModel navigationViewModel;
        private readonly IAnsatzViewModel ansatzViewModel;
        private readonly IAuftragViewModel auftragViewModel;
        private readonly IExportViewModel exportViewModel;
        /// <summary>
        /// The six commands bound to buttons here; RefreshCommands raises CanExecuteChanged on each
        /// of them.
        /// </summary>
        private readonly DefaultCommand[] commands;
        /// <summary>
        /// One panel per page; a page with no entry, such as ProgrammEnde, leaves every panel
        /// hidden and the title empty.
        /// </summary>
        private readonly Dictionary<WizardPage, Panel> pages = new Dictionary<WizardPage, Panel>();
        private readonly Label titelLabel = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold), Padding = new Padding(10, 10, 10, 0) };
        private readonly DataGridView ansätzeGrid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
        private readonly CheckEdit nichtMehrAnzeigenCheckEdit = new CheckEdit { Text = "Diesen Hinweis nicht mehr anzeigen", Dock = DockStyle.Top, Height = 24 };
        /// <summary>
        /// Created on the first visit of the export page and reused on later visits.
        /// </summary>
        private WebBrowser zusammenfassungBrowser;
        /// <summary>
        /// Kept so that ShowZusammenfassung can add the browser to this panel later.
        /// </summary>
        private Panel exportPage;

        /// <summary>
        /// The integrate and additional data view models are used only for their commands; no page
        /// is visible until CurrentPage is set in OnShown.
        /// </summary>
        public MainForm(
            INavigationViewModel navigationViewModel,
            IIntegrateViewModel integrateViewModel,
            IZusätzlichedatenViewModel zusätzlichedatenViewModel,
            IAnsatzViewModel ansatzViewModel,
            IAuftragViewModel auftragViewModel,
            IExportViewModel exportViewModel)
        {
            this.navigationViewModel = navigationViewModel;
            this.ansatzViewModel = ansatzViewModel;
            this.auftragViewModel = auftragViewModel;
            this.exportViewModel = exportViewModel;
            commands = new[]
            {
                navigationViewModel.PrevCommand, navigationViewModel.NextCommand, navigationViewModel.AbbrechenCommand,
                integrateViewModel.IntegrateCommand, zusätzlichedatenViewModel.CreateZusätzlichedatenCommand,
                exportViewModel.ExportCommand
            };

            Text = "GEObüro Auftragsexport SN";
            ClientSize = new Size(800, 560);
            StartPosition = FormStartPosition.CenterScreen;

            var content = new Panel { Dock = DockStyle.Fill };
            AddPage(content, WizardPage.Start, "Auftragsexport SN",
                "Dieser Assistent exportiert einen GEObüro-Auftrag mit seinen Flurstücken, Adressen und Ansätzen " +
                "als XML-Datei für das Auftragsportal in Sachsen.\n\nMit \"Weiter\" beginnen Sie.");
            AddPage(content, WizardPage.GEObüroIntegration, "In GEObüro integrieren",
                "Damit GEObüro den Export mit dem geöffneten Auftrag starten kann, wird er im Menü \"Externe Programme\" " +
                "eingetragen.", CreateButton("In GEObüro integrieren", integrateViewModel.IntegrateCommand));
            AddPage(content, WizardPage.GEObüroFehlendeDaten, "Zusätzliche Auftragsdaten",
                "Für den Export fehlen in der GEObüro-Datenbank die zusätzlichen Auftragsdaten (Angaben zum Verwaltungsakt, " +
                "Auftragsgebiet, Auftragsanlass und Hinweise). Erstellen Sie sie einmalig für alle Aufträge.",
                nichtMehrAnzeigenCheckEdit, CreateButton("Zusätzliche Daten erstellen", zusätzlichedatenViewModel.CreateZusätzlichedatenCommand));
            AddPage(content, WizardPage.Ansätze, "Ansätze", "Wählen Sie die Ansätze, deren Übernahmegebühren exportiert werden.", ansätzeGrid);
            exportPage = AddPage(content, WizardPage.PortalSnExport, "Zusammenfassung",
                "Diese Angaben werden exportiert.", CreateButton("Exportieren", exportViewModel.ExportCommand));

            // Right-to-left flow puts the first added button at the right edge, so the row reads
            // Zurück, Weiter, Abbrechen from the left.
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            buttons.Controls.Add(CreateButton("Abbrechen", navigationViewModel.AbbrechenCommand));
            buttons.Controls.Add(CreateButton("Weiter >", navigationViewModel.NextCommand));
            buttons.Controls.Add(CreateButton("< Zurück", navigationViewModel.PrevCommand));

            // Controls added later dock first, so the title takes the top, the buttons the bottom,
            // and the content fills what is left.
            Controls.Add(content);
            Controls.Add(buttons);
            Controls.Add(titelLabel);

            // With AutoGenerateColumns off, only these two columns show, bound by name to Selected
            // and Ansatzname of each Ansatz.
            ansätzeGrid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = "Selected", HeaderText = "Auswahl", Width = 70 });
            ansätzeGrid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Ansatzname", HeaderText = "Ansatz", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // A ticked box is written to the Ansatz at once, so Weiter sees the selection.
            ansätzeGrid.CurrentCellDirtyStateChanged += (s, e) => ansätzeGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Each committed change raises CanExecuteChanged again, so commands that depend on the
            // selection are asked again.
            ansätzeGrid.CellValueChanged += (s, e) => RefreshCommands();

            // The box starts from the view model's value and writes every change straight back.
            nichtMehrAnzeigenCheckEdit.Checked = navigationViewModel.DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
            nichtMehrAnzeigenCheckEdit.CheckedChanged += (s, e) =>
                navigationViewModel.DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen = nichtMehrAnzeigenCheckEdit.Checked;

            // Without INotifyPropertyChanged on the navigation view model, ShowPage never runs and
            // no page appears.
            if (navigationViewModel is INotifyPropertyChanged notifier)
                notifier.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(INavigationViewModel.CurrentPage)) ShowPage(); };

            // After a written export the wizard ends.
            exportViewModel.ExportCommand.Executed += (s, e) =>
            {
                // A blank ExportFilePath leaves CurrentPage unchanged.
                if (!string.IsNullOrWhiteSpace(exportViewModel.ExportFilePath))
                    navigationViewModel.CurrentPage = WizardPage.ProgrammEnde;
            };
        }

        /// <summary>
        /// Setting the first page here, after the form is shown, goes through PropertyChanged to
        /// ShowPage, which reveals the Start panel.
        /// </summary>
        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            navigationViewModel.CurrentPage = WizardPage.Start;
        }

        /// <summary>
        /// Creates a hidden page panel with the title kept in Tag, adds it to content and records
        /// it under its page; a second call for the same page replaces the record.
        /// </summary>
        private Panel AddPage(Control content, WizardPage page, string titel, string text, params Control[] controls)
        {
            var panel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10), Visible = false, Tag = titel };
            // Docked controls are laid out from the last added, so the text comes last to stand on top.
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                // Undocked controls get Top and stack under the text in the given order, e.g. the
                // check box above the button; the grid keeps Fill and takes the rest.
                if (controls[i].Dock == DockStyle.None)
                    controls[i].Dock = DockStyle.Top;
                panel.Controls.Add(controls[i]);
            }
            panel.Controls.Add(new Label { Text = text, Dock = DockStyle.Top, Height = 70 });
            content.Controls.Add(panel);
            pages[page] = panel;
            return panel;
        }

        private SimpleButton CreateButton(string text, DefaultCommand command)
        {
            var button = new SimpleButton { Text = text, Width = 160, Height = 28 };
            button.AddCommand(command);
            return button;
        }

        /// <summary>
        /// Fills the page before it becomes visible: the grid is bound anew and the summary rebuilt
        /// on every visit, so returning to a page shows the view models' current data.
        /// </summary>
        private void ShowPage()
        {
            var currentPage = navigationViewModel.CurrentPage;
            if (currentPage == WizardPage.Ansätze)
                ansätzeGrid.DataSource = ansatzViewModel.Ansätze;
            if (currentPage == WizardPage.PortalSnExport)
                ShowZusammenfassung();

            foreach (var page in pages)
                page.Value.Visible = page.Key == currentPage;
            titelLabel.Text = pages.TryGetValue(currentPage, out var shown) ? (string)shown.Tag : string.Empty;
            RefreshCommands();
        }

        /// <summary>
        /// Hands the order built for the summary on to the export.
        /// </summary>
        private void ShowZusammenfassung()
        {
            // Assigned on every visit of the export page, so the export gets the same Auftrag that
            // the summary lists.
            exportViewModel.Auftrag = auftragViewModel.Auftrag;
            if (zusammenfassungBrowser == null)
            {
                zusammenfassungBrowser = new WebBrowser { Dock = DockStyle.Fill };
                exportPage.Controls.Add(zusammenfassungBrowser);
                // At the front of the z-order the browser is laid out last, so it fills the space
                // that the text and the Exportieren button leave.
                zusammenfassungBrowser.BringToFront();
            }
            zusammenfassungBrowser.DocumentText = "<html><body style='font-family:sans-serif;font-size:10pt'>" + auftragViewModel.Zusammenfassung + "</body></html>";
        }

        private void RefreshCommands()
        {
            foreach (var command in commands)
                command.RaiseCanExecuteChanged();
        }
    }
}
