/*
 * Reuses the post-calculation overview query, configured for the current year from January 1, as a
 * table description.
 */
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public class Gewinnverteilung : TableManagementDescription
    {
        readonly NachkalkulationsÜbersicht nachkalkulationsÜbersicht;

        public override string SqlSource 
        {
            get
            {
                // The query is rebuilt from the overview on every read. Replacing "Erlös * 100"
                // with "Erlös" drops that factor from the revenue column.
                return nachkalkulationsÜbersicht.GetSelectStatement().Replace("Erlös * 100", "Erlös");
            }
            protected set 
            {
                base.SqlSource = value;
            }        
        }

        public Gewinnverteilung(IDataContext dataContext) : base(dataContext)
        {
            // Construction reads the main form's order filter and its settings, so both must exist
            // first.
            nachkalkulationsÜbersicht = new NachkalkulationsÜbersicht(GEObüroMain.gbform.AuftragFilterCombobox)
            {
                AuftragsartAsKurzname = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBAuftragsart"),
                TagebücherNekoVorhanden = true,
                DatumVon = new System.DateTime(System.DateTime.Today.Year, 1, 1),
                AuftragAngelegt = true
            };
            Execute = "Nachkalkulationsübersicht";
        }
    }
}
