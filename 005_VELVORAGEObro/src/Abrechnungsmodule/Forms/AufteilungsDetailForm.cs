using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Dialog that edits how the amount of a line item is split over the cost bearers, with the
    /// control that the split calculation makes for itself. The calculation is a copy handed in by
    /// the caller; OK writes the control's values into it. Text may hold {0} for the caller's title.
    /// </summary>
    public class AufteilungsDetailForm : XtraForm
    {
        private readonly AbrechnungsartControl aufteilungsControl;

        public AufteilungsDetailForm(AufteilungsBerechnung berechnung)
        {
            Text = "{0}";
            Width = 600;
            Height = 450;
            StartPosition = FormStartPosition.CenterParent;

            var simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var simpleButtonAbbrechen = new SimpleButton { Name = "simpleButtonAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 90 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { simpleButtonAbbrechen, simpleButtonOk });

            // Only a split by shares has a control; any other split has nothing to edit here.
            aufteilungsControl = berechnung.CreateControl();
            if (aufteilungsControl != null)
            {
                aufteilungsControl.Dock = DockStyle.Fill;
                aufteilungsControl.Abrechnungsart = berechnung;
                Controls.Add(aufteilungsControl);
                aufteilungsControl.Init(false, new AbrechnungsartBerechnung[] { berechnung });
            }
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonAbbrechen;

            FormClosing += (_, __) =>
            {
                if (DialogResult == DialogResult.OK)
                    aufteilungsControl?.AcceptChanges();
            };
        }
    }
}
