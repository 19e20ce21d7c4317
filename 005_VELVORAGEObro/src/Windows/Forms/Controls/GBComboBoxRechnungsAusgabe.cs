/*
 * Lists the invoice output entries from the application settings collection and shows each with a
 * colour chosen by its invoice kind. Requery reloads the collection and restores the previous
 * selection by index.
 */
using System.Windows.Forms;
using System.Drawing;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxRechnungsAusgabe : CollectionComboBox
    {
        public GBComboBoxRechnungsAusgabe()
        {
            if (Designer.DesignMode)
                return;
            Collection = GEObüroMain.GBEinstellungen.RechnungsAusgabeCollection;
            // Colours are always shown, and canShowColor also returns true unconditionally.
            ShowColor = true;
        }

        public override void Requery()
        {
            // The index is restored only while it is still within the reloaded items; e.g. index 4
            // with three items becomes -1, so nothing is selected.
            int selectedIndex = SelectedIndex;
            Collection = GEObüroMain.GBEinstellungen.RechnungsAusgabeCollection;
            // sqlActive is on during the reload and is switched off again whenever further items
            // are fetched.
            sqlActive = true;
            base.Requery();
            SelectedIndex = selectedIndex < Items.Count ? selectedIndex : -1;
        }

        protected override void GetNextItems()
        {
            sqlActive = false;
            base.GetNextItems();
        }

        protected override bool canShowColor()
        {
            return true;
        }

        protected override ComboItem createComboItem(string name, object wert)
        {
            // Each value must be a RechnungsAusgabe; any other type makes the cast throw.
            RechnungsAusgabe ra = (RechnungsAusgabe)wert;
            int argbFarbe;
            // Nebenrechnung and Kopie share green, and any kind without its own case falls back to
            // white.
            switch (ra.Rechnungsart)
            {
                case Contracts.RechnungsArten.Entwurf:
                    argbFarbe = Color.Red.ToArgb();
                    break;
                case Contracts.RechnungsArten.Nebenrechnung:
                case Contracts.RechnungsArten.Kopie:
                    argbFarbe = Color.Green.ToArgb();
                    break;
                case Contracts.RechnungsArten.Kontrolliert:
                    argbFarbe = Color.Yellow.ToArgb();
                    break;
                case Contracts.RechnungsArten.Normal:
                    argbFarbe = Color.Blue.ToArgb();
                    break;
                case Contracts.RechnungsArten.Proforma:
                    argbFarbe = Color.Gray.ToArgb();
                    break;
                case Contracts.RechnungsArten.Rueckstand:
                    argbFarbe = Color.LightGray.ToArgb();
                    break;
                case Contracts.RechnungsArten.Stornierung:
                    argbFarbe = Color.Orange.ToArgb();
                    break;
                case Contracts.RechnungsArten.Testdruck:
                    argbFarbe = Color.Aquamarine.ToArgb();
                    break;
                default:
                    argbFarbe = Color.White.ToArgb();
                    break;
            }
            return new ColorComboItem(name, wert, argbFarbe);
        }
    }
}
