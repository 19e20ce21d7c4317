/*
 * Adds no behaviour to GBComboBox; the constructor only calls the base constructor.
 */
using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxGEOgrafProjekt : GBComboBox
    {
        public GBComboBoxGEOgrafProjekt()
            : base()
        {
        }
    }
}
