using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The postcode check. As the view ViewTypes.PLZPrüfung (PLZKoordinatenModule) it searches the
    /// postcode directory for a postcode, town and street, with the same fallbacks as the address
    /// check (street dropped, then postcode dropped). As a chooser (SelectTableRow), used when an
    /// address check finds several directory rows, it lists those rows and returns the index of
    /// the one the user picks. No part held the form, so it is written in plain Windows Forms.
    /// </summary>
    public class FormPLZPrüfung : XtraForm
    {
        private readonly TextBox plz = new TextBox { Width = 80 };
        private readonly TextBox ort = new TextBox { Width = 180 };
        private readonly TextBox straße = new TextBox { Width = 180 };
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        private readonly Button übernehmen = new Button { Text = "Übernehmen", AutoSize = true, DialogResult = DialogResult.OK };
        private readonly Button schließen = new Button { Text = "Abbrechen", AutoSize = true, DialogResult = DialogResult.Cancel };

        /// <summary>
        /// The search window (the view).
        /// </summary>
        public FormPLZPrüfung()
            : this(null)
        {
        }

        private FormPLZPrüfung(DataTable candidates)
        {
            Name = "FormPLZPrüfung";
            Text = "Postleitzahlen-Prüfung";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(720, 420);
            MinimizeBox = false;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            buttons.Controls.Add(schließen);
            buttons.Controls.Add(übernehmen);
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = schließen;

            if (candidates == null)
            {
                var suchen = new Button { Text = "Suchen", AutoSize = true };
                suchen.Click += (s, e) => Suchen();
                var search = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6) };
                search.Controls.AddRange(new Control[]
                {
                    Caption("PLZ:"), plz, Caption("Ort:"), ort, Caption("Straße:"), straße, suchen
                });
                Controls.Add(search);
                AcceptButton = suchen;
                übernehmen.Visible = false;
                schließen.Text = "Schließen";
            }
            else
            {
                Text = "Bitte wählen Sie den passenden Eintrag";
                grid.DataSource = candidates;
                AcceptButton = übernehmen;
                grid.CellDoubleClick += (s, e) =>
                {
                    if (e.RowIndex >= 0)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                };
            }
        }

        /// <summary>
        /// The grid, for the settings initializer.
        /// </summary>
        public DataGridView Grid => grid;

        /// <summary>
        /// Shows the rows of the table and returns the index of the chosen one, or -1 when the
        /// user cancels or the table is empty.
        /// </summary>
        public static int SelectTableRow(DataTable table, IWin32Window owner)
        {
            if (table == null || table.Rows.Count == 0)
                return -1;
            using (var form = new FormPLZPrüfung(table))
            {
                var result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
                if (result != DialogResult.OK || form.grid.CurrentRow == null)
                    return -1;
                return form.grid.CurrentRow.DataBoundItem is DataRowView view ? table.Rows.IndexOf(view.Row) : form.grid.CurrentRow.Index;
            }
        }

        private void Suchen()
        {
            grid.DataSource = new Postleitzahlen().Find(ort.Text.Trim(), plz.Text.Trim(), straße.Text.Trim());
        }

        private static Label Caption(string text) => new Label { Text = text, AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
    }

    /// <summary>
    /// Keeps the postcode check window's settings per user (resolved when the form is activated
    /// in the view's scope).
    /// </summary>
    public class FormPLZPrüfungSettingsInitializer
    {
        public FormPLZPrüfungSettingsInitializer(FormPLZPrüfung form, IDbConnector connector, IGEObüroParameter parameter)
        {
            Initializer = new FormSettingsInitializer(form, "PLZPrüfung", "E39CEB29-6DEF-44BC-AA46-5EE9CF10DDEB", connector, parameter.UserID);
        }

        public FormSettingsInitializer Initializer { get; }
    }
}
