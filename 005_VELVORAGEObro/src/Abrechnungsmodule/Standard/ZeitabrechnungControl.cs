/*
 * Hosts the inner and outer employee-group lists of a time-billing item and titles their group
 * from the item. The link label moves focus to the item's text in the dock panel.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Windows.Forms;
namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    public partial class ZeitabrechnungControl : AbrechnungsartControl
    {
        public ZeitabrechnungControl()
        {
            InitializeComponent();
        }

        public override void Init(bool added, System.Collections.Generic.IEnumerable<VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartBerechnung> currentBerechnungen)
        {
            base.Init(added, currentBerechnungen);

            // Example: Paragraph "§ 5" and Name "Zeit" give "§ 5 - Zeit"; a null or empty
            // Paragraph gives just the name.
            var paragraphName = !string.IsNullOrEmpty(Abrechnungsart.Paragraph) 
                ? string.Join(string.Empty, Abrechnungsart.Paragraph, " - ", Abrechnungsart.Name) 
                : Abrechnungsart.Name;

            layoutControlGroup2.Text = paragraphName;
        }

        private void linkLabel_13_3_2_Text_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            Form.FocusDockpanelText(Abrechnungsart);
        }
    }
}
