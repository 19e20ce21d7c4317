using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    /// <summary>
    /// Asks how an article conflict is resolved when articles are moved or imported
    /// (IArtikelKonfliktCommunicator, registered by ArtikelstammModule): replace the existing
    /// article, skip the new one, keep both (the new one gets another short name), or cancel;
    /// "für alle weiteren Konflikte übernehmen" makes the answer stand for the rest of the run.
    /// Closing the window counts as cancel. No part held the form, so it is written in plain
    /// Windows Forms.
    /// </summary>
    public class ArtikelKonfliktForm : XtraForm, IArtikelKonfliktCommunicator
    {
        private readonly Label frage = new Label { AutoSize = true, MaximumSize = new Size(460, 0), Padding = new Padding(0, 0, 0, 10) };
        private readonly CheckBox merken = new CheckBox { Text = "Für alle weiteren Konflikte übernehmen", AutoSize = true };
        private KonfliktVorgehen vorgehen = KonfliktVorgehen.Cancel;

        public ArtikelKonfliktForm()
        {
            Text = "Artikelkonflikt";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
            buttons.Controls.Add(Choice("Ersetzen", KonfliktVorgehen.Replace));
            buttons.Controls.Add(Choice("Überspringen", KonfliktVorgehen.Skip));
            buttons.Controls.Add(Choice("Beide behalten", KonfliktVorgehen.KeepBoth));
            var abbrechen = Choice("Abbrechen", KonfliktVorgehen.Cancel);
            buttons.Controls.Add(abbrechen);
            CancelButton = abbrechen;

            var layout = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, Dock = DockStyle.Fill };
            layout.Controls.Add(frage);
            layout.Controls.Add(merken);
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }

        public ArtikelKonfliktResult AskForDecision(Aktion konfliktType, string artikelName, string newArtikelName, string modulName)
        {
            string aktion = konfliktType == Aktion.Import ? "Beim Import" : "Beim Verschieben";
            string modul = string.IsNullOrEmpty(modulName) ? string.Empty : $" im Abrechnungsmodul '{modulName}'";
            frage.Text = $"{aktion} gibt es{modul} bereits den Artikel '{artikelName}'.\r\n" +
                         $"Wie soll mit dem Artikel '{newArtikelName}' verfahren werden?";
            vorgehen = KonfliktVorgehen.Cancel;
            merken.Checked = false;
            ShowDialog();
            return new ArtikelKonfliktResult(vorgehen, merken.Checked && vorgehen != KonfliktVorgehen.Cancel);
        }

        private Button Choice(string text, KonfliktVorgehen choice)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                vorgehen = choice;
                DialogResult = choice == KonfliktVorgehen.Cancel ? DialogResult.Cancel : DialogResult.OK;
                Close();
            };
            return button;
        }
    }
}
