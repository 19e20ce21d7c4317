/*
 * Two combo boxes that read from the source named "_GB" plus their Typ. The Artikel box also shows
 * the article number and the description separated by a tab, and sorts by article number.
 */
using System.Windows.Forms.Design;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Combobox, die auf die Artikel des Kalkulationsprogrammes verweist
    /// </summary>
    public class GBComboBoxArtikel : GBComboBox
    {
        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public GBComboBoxArtikel()
        {
            if (DesignMode)
            {
                return;
            }
            from = "_GB" + Typ;
            // The tab character separates number and Bezeichnung inside the single Name column.
            what = "ID, artikelNummer+'\t'+Bezeichnung as Name";
            _order = "artikelNummer";
        }
    }

    public class GBComboBoxKaufartikel : GBComboBox
    {
        public GBComboBoxKaufartikel()
        {
            if (DesignMode)
            {
                return;
            }
            // This box keeps the base columns and order and only changes the source.
            from = "_GB" + Typ;
        }
    }
}
