/*
 * Builds a search and replace window in code and wires it to an ISearchReplaceController. The
 * fields start from the controller's current texts and options, and from then on each edit is
 * written straight back, so the controller holds what the window shows before any button runs it.
 * The buttons only call the controller's Search, Replace and ReplaceAll or close the window.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Artikelstamm
{
    /// <summary>
    /// Non-modal search and replace window over an ISearchReplaceController: the texts and the two
    /// options are handed to the controller as they change, and the buttons run its search,
    /// replace and replace-all steps (the controller reports the results itself).
    /// </summary>
    public class SuchenErsetzenForm : XtraForm
    {
        private readonly ISearchReplaceController controller;
        private readonly TextEdit textEditSuchen;
        private readonly TextEdit textEditErsetzen;
        private readonly CheckEdit checkEditGanzeWörter;
        private readonly CheckEdit checkEditGroßKlein;

        public SuchenErsetzenForm(ISearchReplaceController controller)
        {
            // A null controller throws here, before any control is built, since every field and
            // handler below reads or calls it.
            this.controller = controller ?? throw new ArgumentNullException(nameof(controller));

            Text = "Suchen und Ersetzen";
            Width = 460;
            Height = 210;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            // A null text on the controller is shown as an empty field.
            textEditSuchen = new TextEdit { Name = "textEditSuchen", Dock = DockStyle.Fill, Text = controller.SearchText ?? "" };
            textEditErsetzen = new TextEdit { Name = "textEditErsetzen", Dock = DockStyle.Fill, Text = controller.ReplaceText ?? "" };
            checkEditGanzeWörter = new CheckEdit { Name = "checkEditGanzeWörter", Dock = DockStyle.Fill, Checked = controller.WholeWords };
            checkEditGanzeWörter.Properties.Caption = "Nur ganze Wörter";
            checkEditGroßKlein = new CheckEdit { Name = "checkEditGroßKlein", Dock = DockStyle.Fill, Checked = controller.CaseSensitive };
            checkEditGroßKlein.Properties.Caption = "Groß-/Kleinschreibung beachten";

            var simpleButtonSuchen = new SimpleButton { Name = "simpleButtonSuchen", Text = "Weitersuchen", Width = 100 };
            var simpleButtonErsetzen = new SimpleButton { Name = "simpleButtonErsetzen", Text = "Ersetzen", Width = 100 };
            var simpleButtonAlleErsetzen = new SimpleButton { Name = "simpleButtonAlleErsetzen", Text = "Alle ersetzen", Width = 100 };
            // A DialogResult alone closes only a form shown with ShowDialog, so the Click handler
            // below also calls Close, which closes the window when it is shown non-modally too.
            var simpleButtonSchließen = new SimpleButton { Name = "simpleButtonSchließen", Text = "Schließen", Width = 100, DialogResult = DialogResult.Cancel };

            // Column 0 has a fixed 90 pixels for the labels and column 1 takes the remaining
            // width; the two check boxes sit in column 1 so they line up under the text fields.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 4, Padding = new Padding(6) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.Controls.Add(new Label { Text = "Suchen nach:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(textEditSuchen, 1, 0);
            table.Controls.Add(new Label { Text = "Ersetzen durch:", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            table.Controls.Add(textEditErsetzen, 1, 1);
            table.Controls.Add(checkEditGanzeWörter, 1, 2);
            table.Controls.Add(checkEditGroßKlein, 1, 3);

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // RightToLeft places the first control at the right, so the row reads Weitersuchen,
            // Ersetzen, Alle ersetzen, Schließen from left to right.
            buttons.Controls.AddRange(new Control[] { simpleButtonSchließen, simpleButtonAlleErsetzen, simpleButtonErsetzen, simpleButtonSuchen });

            // The Fill table is added before the Bottom panel because WinForms docks the
            // last-added control first, so the buttons keep their 34 pixels.
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = simpleButtonSuchen;
            CancelButton = simpleButtonSchließen;

            // The handlers are attached only after the controls got their start values, so filling
            // them from the controller does not write those values back to it.
            textEditSuchen.EditValueChanged += (s, e) => controller.SearchText = textEditSuchen.Text;
            textEditErsetzen.EditValueChanged += (s, e) => controller.ReplaceText = textEditErsetzen.Text;
            checkEditGanzeWörter.CheckedChanged += (s, e) => controller.WholeWords = checkEditGanzeWörter.Checked;
            checkEditGroßKlein.CheckedChanged += (s, e) => controller.CaseSensitive = checkEditGroßKlein.Checked;

            simpleButtonSuchen.Click += (s, e) => controller.Search();
            simpleButtonErsetzen.Click += (s, e) => controller.Replace();
            simpleButtonAlleErsetzen.Click += (s, e) => controller.ReplaceAll();
            simpleButtonSchließen.Click += (s, e) => Close();
        }
    }
}
