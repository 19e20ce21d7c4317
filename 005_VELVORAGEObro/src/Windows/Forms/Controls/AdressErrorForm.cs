using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Shows the addresses that resemble an address being saved, beside that new address. OK keeps
    /// the new address, Retry takes the address selected in the list (SelectedID), Cancel stops
    /// the saving.
    /// </summary>
    public class AdressErrorForm : ModalForm
    {
        private readonly GBLabel labelError;
        private readonly GBLabel labelNeueAdresse;
        private readonly SimpleButton buttonOK;
        private readonly SimpleButton buttonRetry;
        public readonly SimpleButton buttonCancel;

        /// <summary>
        /// The found addresses; the caller loads them with SetSelect.
        /// </summary>
        public readonly GBBasisListe Liste;

        public AdressErrorForm()
        {
            Text = "Adressen";
            Width = 700;
            Height = 420;

            labelError = new GBLabel { Dock = DockStyle.Top, Height = 24 };
            labelNeueAdresse = new GBLabel { Dock = DockStyle.Top, Height = 40 };
            Liste = new GBBasisListe { Dock = DockStyle.Fill };

            buttonOK = new SimpleButton { Text = "Neue Adresse speichern", DialogResult = DialogResult.OK, Width = 170 };
            buttonRetry = new SimpleButton { Text = "Ausgewählte Adresse verwenden", DialogResult = DialogResult.Retry, Width = 190 };
            buttonCancel = new SimpleButton { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { buttonCancel, buttonRetry, buttonOK });

            Controls.Add(Liste);
            Controls.Add(labelNeueAdresse);
            Controls.Add(labelError);
            Controls.Add(buttons);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // Taking an address needs one selected in the list.
            Liste.DataGrid.CurrentCellChanged += (_, __) => buttonRetry.Enabled = SelectedID > 0;
            Shown += (_, __) => buttonRetry.Enabled = SelectedID > 0;
        }

        public string ErrorText
        {
            get => labelError.Text;
            set => labelError.Text = value;
        }

        /// <summary>
        /// Shows the name and place of the address being saved, from the columns it has.
        /// </summary>
        public void SetNeueAdresse(DataRow row)
        {
            string Teil(params string[] spalten) => string.Join(" ", spalten
                .Where(s => row.Table.Columns.Contains(s) && !row.IsNull(s))
                .Select(s => row[s].ToString().Trim())
                .Where(s => s.Length > 0));

            labelNeueAdresse.Text = string.Join(", ", new[]
            {
                Teil("Kurzname"), Teil("Firma"), Teil("Vorname", "Nachname"), Teil("Strasse", "Hausnr"), Teil("Plz", "Ort")
            }.Where(s => s.Length > 0));
        }

        /// <summary>
        /// The ID of the address selected in the list, 0 when none is.
        /// </summary>
        public int SelectedID
        {
            get
            {
                var manager = Liste.DataGrid.CurrencyManager;
                if (manager == null || manager.Position < 0 || manager.Position >= manager.Count)
                {
                    return 0;
                }
                return (manager.Current as DataRowView)?.Row["ID"] is int id ? id : 0;
            }
        }
    }
}
