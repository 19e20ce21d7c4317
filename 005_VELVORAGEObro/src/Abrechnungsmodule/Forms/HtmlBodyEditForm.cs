using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Controller;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Dialog that edits the output of one line item (a copy handed in by the caller): its HTML
    /// format and, where shown, its display name. The edits go to the copy at once; the caller
    /// takes the copy over when the dialog closes with OK. Text may hold {0} for the caller's title.
    /// </summary>
    public class HtmlBodyEditForm : XtraForm
    {
        private readonly AbrechnungsartBerechnung berechnung;
        private readonly TextEdit textEditAnzeigeName;
        private readonly HtmlBodyDesignerControl htmlBodyDesignerControl;

        public HtmlBodyEditForm(AbrechnungsartBerechnung berechnung)
        {
            this.berechnung = berechnung;

            Text = "{0}";
            Width = 800;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;

            textEditAnzeigeName = new TextEdit { Name = "textEditAnzeigeName", Dock = DockStyle.Top, Visible = false, Text = berechnung.AnzeigeName };
            htmlBodyDesignerControl = new HtmlBodyDesignerControl { Name = "htmlBodyDesignerControl", Dock = DockStyle.Fill };

            var simpleButtonOk = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var simpleButtonAbbrechen = new SimpleButton { Name = "simpleButtonAbbrechen", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Width = 90 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { simpleButtonAbbrechen, simpleButtonOk });

            Controls.Add(htmlBodyDesignerControl);
            Controls.Add(textEditAnzeigeName);
            Controls.Add(buttons);
            AcceptButton = simpleButtonOk;
            CancelButton = simpleButtonAbbrechen;

            htmlBodyDesignerControl.Controller.HtmlStyle = HtmlBodyController.Style.Format;
            htmlBodyDesignerControl.Controller.Berechnung = berechnung;

            FormClosing += (_, __) =>
            {
                if (DialogResult == DialogResult.OK && ShowAnzeigeName)
                    this.berechnung.AnzeigeName = textEditAnzeigeName.Text;
            };
        }

        /// <summary>
        /// Shows the display name of the line item for editing.
        /// </summary>
        public bool ShowAnzeigeName
        {
            get { return textEditAnzeigeName.Visible; }
            set { textEditAnzeigeName.Visible = value; }
        }
    }
}
