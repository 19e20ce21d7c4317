using System;
using System.Data.OleDb;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// GBComboBox, das auf die Adresslisten verweist
    /// </summary>
    public class GBComboBoxAdressliste : GBComboBoxUniversal
    {
        /// <summary>
        /// Defaultkonstruktor
        /// </summary>
        public GBComboBoxAdressliste()
        {
            if (DesignMode)
            {
                return;
            }
            Typ = "Adressliste";
            where = "left(name,1) != '_' or name='_"+GEObüroMain.UserName?.Replace("'", "''")+"'";
            comboItemClass = typeof(ListItem);
        }

        /// <summary>
        /// ComboItem, das auf Adresslisten verweist
        /// </summary>
        public class ListItem : ColorComboItem
        {
            public ListItem(OleDbDataReader dr) : base(dr)
            {
                // Such a list appears as "<Suchergebnis>" instead of its internal name.
                if (name.StartsWith("_"))
                {
                    name = "<Suchergebnis>";
                }
            }

        }
        /// <summary>
        /// returns IDs as a string command
        /// </summary>
        public string GetSelectAdressIDs()
        {
            // The cast assumes an int selection; a null selection throws.
            return $"select #Adresse as ID from GBAdresseAdressliste where #Adressliste={(int)SelectedValue} ";
        }

    }
}
