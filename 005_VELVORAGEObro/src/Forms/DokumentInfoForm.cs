using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Forms
{
    /// <summary>
    /// The document history (DokumentInfoControllerFactory): the versions of one document with
    /// date, user, status and remark. "Öffnen" opens the chosen entry, "Original öffnen" the
    /// document it was copied from, and the restore button (its text names the chosen version)
    /// runs the controller's WiederherstellenCommand, which is enabled only for an older, stored
    /// version of a writable document. The window's settings are kept per user through the
    /// settings initializer. No part held the form, so it is written in plain Windows Forms.
    /// </summary>
    public class DokumentInfoForm : XtraForm
    {
        private readonly DokumentInfoController controller;
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private readonly Button öffnen = new Button { Text = "Öffnen", AutoSize = true };
        private readonly Button original = new Button { Text = "Original öffnen", AutoSize = true };
        private readonly Button wiederherstellen = new Button { AutoSize = true };
        private readonly Button schließen = new Button { Text = "Schließen", AutoSize = true, DialogResult = DialogResult.Cancel };

        public DokumentInfoForm(DokumentInfoController controller, FormSettingsInitializer initializer)
        {
            this.controller = controller ?? throw new ArgumentNullException(nameof(controller));

            Text = "Dokumenthistorie";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(760, 420);
            MinimizeBox = false;

            AddColumn(nameof(DokumentInfoViewModel.Version), "Version", 40);
            AddColumn(nameof(DokumentInfoViewModel.Datum), "Datum", 80);
            AddColumn(nameof(DokumentInfoViewModel.BenutzerId), "Benutzer", 50);
            AddColumn(nameof(DokumentInfoViewModel.Status), "Status", 60);
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(DokumentInfoViewModel.Versioniert), HeaderText = "Gespeichert", FillWeight = 40 });
            AddColumn(nameof(DokumentInfoViewModel.Bemerkung), "Bemerkung", 200);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.AddRange(new Control[] { schließen, wiederherstellen, original, öffnen });
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = schließen;

            grid.SelectionChanged += (s, e) =>
            {
                controller.CurrentViewModel = Selected;
                RefreshState();
            };
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Öffnen(); };
            öffnen.Click += (s, e) => Öffnen();
            original.Click += (s, e) => controller.OpenOriginDokument();
            wiederherstellen.Click += (s, e) =>
            {
                controller.WiederherstellenCommand.Execute(Selected);
                Reload();
            };
            controller.WiederherstellenCommand.CanExecuteChanged += OnCanExecuteChanged;
            FormClosed += (s, e) => controller.WiederherstellenCommand.CanExecuteChanged -= OnCanExecuteChanged;

            initializer?.Assign(this);
            Load += (s, e) => Reload();
        }

        private DokumentInfoViewModel Selected => grid.CurrentRow?.DataBoundItem as DokumentInfoViewModel;

        private void Öffnen()
        {
            if (Selected is DokumentInfoViewModel info)
            {
                controller.OpenDokumentBy(info.ID);
                Reload();
            }
        }

        private void Reload()
        {
            Text = string.IsNullOrEmpty(controller.Name) ? "Dokumenthistorie" : $"Dokumenthistorie - {controller.Name}";
            var list = controller.DataSource as IEnumerable<DokumentInfoViewModel> ?? Enumerable.Empty<DokumentInfoViewModel>();
            // The newest version first.
            grid.DataSource = list.OrderByDescending(i => i.Version).ThenByDescending(i => i.Datum).ToList();
            controller.CurrentViewModel = Selected;
            RefreshState();
        }

        private void OnCanExecuteChanged(object sender, EventArgs e) => RefreshState();

        private void RefreshState()
        {
            öffnen.Enabled = Selected != null;
            original.Enabled = controller.ExistOriginalDokumentInfo;
            // The same text as the controller's WiederherstellenText, which is refreshed only where
            // its property weaver runs.
            wiederherstellen.Text = Selected is DokumentInfoViewModel info ? $"Version {info.Version} wiederherstellen" : "Wiederherstellen";
            wiederherstellen.Enabled = controller.WiederherstellenCommand.CanExecute(Selected);
        }

        private void AddColumn(string property, string header, float weight)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, FillWeight = weight });
        }
    }
}
