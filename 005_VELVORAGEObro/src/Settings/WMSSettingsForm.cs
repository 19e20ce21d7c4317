using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Settings
{
    /// <summary>
    /// Edits the WMS services of the settings (WMSSettingsEditor): one row per WMSData (name, URL,
    /// version, layer, style, reference system, image format, section width, standard). At most
    /// one service is the standard one: ticking it clears the others. OK keeps the edited list in
    /// WmsDataSet; Cancel leaves the caller's value alone. No part held the form, so it is written
    /// in plain Windows Forms.
    /// </summary>
    public class WMSSettingsForm : Form
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = true,
            AllowUserToDeleteRows = true,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public WMSSettingsForm()
        {
            Text = "WMS-Dienste";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(900, 400);
            MinimizeBox = false;

            AddColumn(nameof(WMSData.Name), "Name");
            AddColumn(nameof(WMSData.Url), "URL", 200);
            AddColumn(nameof(WMSData.WmsVersion), "Version");
            AddColumn(nameof(WMSData.LayerName), "Layer");
            AddColumn(nameof(WMSData.LayerStyle), "Stil");
            AddColumn(nameof(WMSData.Srs), "Bezugssystem (SRS)");
            AddColumn(nameof(WMSData.ImageFormat), "Bildformat");
            AddColumn(nameof(WMSData.AusschnittBreite), "Ausschnittbreite");
            grid.Columns.Add(new DataGridViewCheckBoxColumn { DataPropertyName = nameof(WMSData.IsStandard), HeaderText = "Standard", FillWeight = 50 });

            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellValueChanged += OnCellValueChanged;
            grid.DataError += (s, e) =>
            {
                MessageBox.Show(this, e.Exception?.Message ?? "Ungültiger Wert.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.ThrowException = false;
            };

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
            var abbrechen = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.Add(abbrechen);
            buttons.Controls.Add(ok);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = abbrechen;
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    grid.EndEdit();
            };
        }

        /// <summary>
        /// The edited services (a new grid row becomes a service once a cell of it is edited).
        /// </summary>
        public BindingList<WMSData> WmsDataSet { get; private set; } = new BindingList<WMSData>();

        /// <summary>
        /// Fills the list with the given services (the objects themselves are edited).
        /// </summary>
        public void Init(WMSData[] data)
        {
            WmsDataSet = new BindingList<WMSData>((data ?? new WMSData[0]).Where(d => d != null).ToList())
            {
                AllowNew = true,
                AllowRemove = true
            };
            grid.DataSource = WmsDataSet;
        }

        private void AddColumn(string property, string header, float weight = 100)
        {
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = header, FillWeight = weight });
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || grid.Columns[e.ColumnIndex].DataPropertyName != nameof(WMSData.IsStandard))
                return;
            if (!(grid.Rows[e.RowIndex].DataBoundItem is WMSData changed) || !changed.IsStandard)
                return;
            foreach (var other in WmsDataSet.Where(d => !ReferenceEquals(d, changed) && d.IsStandard).ToList())
                other.IsStandard = false;
            grid.Invalidate();
        }
    }
}
