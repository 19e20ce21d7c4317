/*
 * A combo box of address configurations that loads its entries through SQL once, at construction.
 * Each entry also keeps a Konfiguration text read from the data row. After that first load,
 * further SQL loading is switched off and the user may type new values.
 */
using System.Data.OleDb;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for GBComboBoxAdresskonfiguration.
    /// </summary>
    public class GBComboBoxAdresskonfiguration : GBComboBox
    {
        public GBComboBoxAdresskonfiguration()
        {
            if (DesignMode)
            {
                return;
            }
            Typ = "Adresskonfiguration";
            // The added Konfiguration column is the one the item's reader constructor picks up.
            what += ", Konfiguration";
            comboItemClass = typeof(ComboItemAdresskonfiguration);
            Requery();
            // This runs after Requery, so the initial load still comes from the database.
            sqlActive = false;
            AllowNewValue = true;
        }

        public class ComboItemAdresskonfiguration : SQLComboItem
        {
            public ComboItemAdresskonfiguration(string name, object wert) : base(name, wert)
            {
            }

            public ComboItemAdresskonfiguration(OleDbDataReader dr) : base(dr)
            {
                // A NULL in column 2 leaves Konfiguration at its empty-string default.
                if (!dr.IsDBNull(2))
                {
                    Konfiguration = dr.GetString(2);
                }
            }

            public string Konfiguration = string.Empty;

            /// <summary>
            /// Lets callers replace the item's value after the item has been built.
            /// </summary>
            public void SetWert(object o)
            {
                wert = o;
            }
        }
    }
}
