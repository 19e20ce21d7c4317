/*
 * Fills the inherited checked combo box from the gbmitarbeitergruppe table, from which the base
 * class loads ID, Kurzname and Name and checks every entry.
 */
using System.Data.OleDb;
using System.Windows.Forms;

using VELVORA.Core.BL;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Properties;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// CheckCombobox anzeige Kurzname - Name
    /// </summary>
    public class MitarbeiterGruppeCheckedCombobox : KurznameNameCheckedCombobox
    {
        protected override string table()
        {return "gbmitarbeitergruppe"; }
    }
}
