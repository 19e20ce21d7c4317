/*
 * Fills a staff-group combo box from a given collection rather than by SQL, and offers static
 * lookups of the staff-group IDs linked to an order type, either directly or through an order.
 * Both lookups read the #Mitarbeitergruppe column and return an empty array when no rows match.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Collections;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboboxMitarbeitergruppe : GBComboBox
    {
        public GBComboboxMitarbeitergruppe()
            : base()
        {
            this.sqlActive = false;
        }

        public static int[] GetForbiddenMitarbeitergruppenIdsForAuftrag(int auftragsId)
        {
            // The order is joined to its order type, so the result matches
            // GetForbiddenMitarbeitergruppenIdsFor for that order's type.
            return GetMitarbeitergruppen(string.Format(@"
select #Mitarbeitergruppe
from GBAuftrag
inner join GBAuftragsartMitarbeitergruppe on GBAuftragsartMitarbeitergruppe.#Auftragsart = GBAuftrag.#Auftragsart
where GBAuftrag.ID= {0}", auftragsId));
        }

        private static int[] GetMitarbeitergruppen(string sql)
        {
            DataTable dt = new DataTable();
            using (OleDbDataAdapter adapter = VELVORA.Core.Data.DataBase.CreateDataAdapter(sql))
            {
                adapter.Fill(dt);
            }

            // The cast needs a non-null integer in every row.
            return dt.Select().Select(o => (int)o["#Mitarbeitergruppe"]).ToArray();
        }

        public static int[] GetForbiddenMitarbeitergruppenIdsFor(int auftragsartId)
        {
            return GetMitarbeitergruppen(string.Format(@"
select #Mitarbeitergruppe
FROM GBAuftragsartMitarbeitergruppe 
where #Auftragsart = {0}", auftragsartId));
        }

        /// <summary>
        /// Appends items without clearing existing ones, using Kurzname as both text and value.
        /// </summary>
        public void SetGruppen(MitarbeitergruppeCollection gruppen)
        {

            foreach (AbrechnungsmodulKonfiguration.Mitarbeitergruppe m in gruppen)
            {
                VELVORA.Core.Forms.Controls.GEObüroComboBox.SQLComboItem c = new VELVORA.Core.Forms.Controls.GEObüroComboBox.SQLComboItem(m.Kurzname, m.Kurzname);
                Items.Add(c);
            }
        }
    }
}
