using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    /// <summary>
    /// Dialog of the staff-group time billing: shows the hours rows of the order (the filtered
    /// copy that the caller passes in) so that rows can be ticked for the billing type or
    /// unticked. Ticking assigns the row to the billing type through the table helper's
    /// assignment callback; the caller takes the rows over only on OK.
    /// </summary>
    public class TageZeilenZuweisenForm : XtraForm
    {
        private readonly RechnungsdatenGridControlContainer gridControlContainer;

        public TageZeilenZuweisenForm()
        {
            Text = "Tage-Zeilen zuweisen";
            Width = 820;
            Height = 520;
            StartPosition = FormStartPosition.CenterParent;

            gridControlContainer = new RechnungsdatenGridControlContainer { Name = "gridControlContainer", Dock = DockStyle.Fill };

            var simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Width = 78 };
            var simpleButtonCancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 78 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { simpleButtonCancel, simpleButtonOk });

            Controls.Add(gridControlContainer);
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonCancel;
        }

        /// <summary>
        /// Shows the rows of helper; the title names the billing type they are assigned to.
        /// </summary>
        public void Init(AbrechnungsartBerechnung abrechnungsart, StundenTableHelper helper)
        {
            if (abrechnungsart == null)
                throw new ArgumentNullException(nameof(abrechnungsart));

            Text = "Tage-Zeilen zuweisen: " + abrechnungsart.GetAnzeigeNameOrName();
            gridControlContainer.Init(helper);
        }
    }
}
