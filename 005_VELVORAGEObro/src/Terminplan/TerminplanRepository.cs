/*
 * Loads rows through the DataTableRepository base and then removes every row whose
 * "_Vorgang#Datum" equals that of the row kept just before it. Only neighbours count: values A, A,
 * B, A keep the first, third and fourth rows.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data;

namespace VELVORA.GEObüro.Terminplan
{
    public class TerminplanRepository : DataTableRepository
    {
        public TerminplanRepository(IDbConnector connector, ISelectQuery query)
            : base(connector, query)
        {
        }

        protected override void OnLoaded()
        {
            // The base load must finish first, because the merge works on the rows it filled in.
            base.OnLoaded();
            
            MergeVorgangDatumRows();
        }

        private void MergeVorgangDatumRows()
        {
            //Damit bei mehreren Zeiten eines Vorgangs die Vorgangsinfos nur "einmal" angezeigt werden, werden benachbarte Terminzeiten ohne Termindatum herausgelöscht

            var lastDatum = (object)null;
            foreach (DataRow row in DataTable.Rows)
            {
                var datum = row["_Vorgang#Datum"];

                if (datum.Equals(lastDatum))
                {
                    row.Delete();
                    continue;
                }

                lastDatum = datum;
            }

            // Commits the deletions so the rows marked by Delete leave the table.
            DataTable.AcceptChanges();
        }
    }
}
