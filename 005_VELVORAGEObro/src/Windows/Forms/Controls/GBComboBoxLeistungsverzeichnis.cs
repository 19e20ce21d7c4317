/*
 * Combo box whose rows come from the source named "_GB" plus its Typ. In design mode the source
 * stays unset.
 */
using System.Windows.Forms.Design;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{

    /// <summary>
    /// GBComboBox, das auf den Leistungsartenvergabeassistenten verweist
    /// </summary>
    public class GBComboBoxLeistungsverzeichnis : GBComboBox
    {
        public GBComboBoxLeistungsverzeichnis()
        {
            if (DesignMode)
            {
                return;
            }
            from = "_GB" + Typ;
        }
    }
}
