using VELVORA.Core.Forms.Controls;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBComboBox das auf GBDruckart verweist
    /// </summary>
    public class GBComboBoxDruckart : GBComboBox
    {
        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public GBComboBoxDruckart()
        {
            // Only print types not bound to a computer or user are offered.
            from = "GBDruckart";
            where = "#Computer is null and #Benutzer is null ";
        }
    }
}
