/*
 * Holds the rows defined by a FälligkeitsListeQuery. On every save it copies changed bezahlt_am
 * and fällig_am values into the linked gbvorgang row. SetAngewiesenAm is a separate bulk update on
 * gbeingangsrechnung that fills angewiesen_am from fällig_am for overdue rows with Lastschrift =
 * 1.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    public class FälligkeitsListeRepository : DataRowItemRepository<DataRowItem, IDataRow>
    {
        public FälligkeitsListeRepository(IDbConnector connector, FälligkeitsListeQuery query) :
            base(connector, query)
        {
            Saving += FälligkeitsListeRepository_Saving;
        }

        /// <summary>
        /// Only rows in the Modified state with a non-null "#Vorgang" are handled, and only when
        /// bezahlt_am or fällig_am differs from its original version. Added, deleted and unchanged
        /// rows are skipped.
        /// </summary>
        private void FälligkeitsListeRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            foreach (DataRow row in DataTable.Rows)
            {
                if (row.RowState != DataRowState.Modified) continue;
                if (row.IsNull("#Vorgang")) continue;
                // object.Equals treats two DBNull values as equal, so a date that stays empty does
                // not trigger an update.
                if (object.Equals(row["bezahlt_am", DataRowVersion.Original], row["bezahlt_am"]) &&
                    object.Equals(row["fällig_am", DataRowVersion.Original], row["fällig_am"])) continue;

                string sql =
@"update gbvorgang set Ende=?, Frist=? where id=?";

                // The parameters are positional, so the three Add calls must stay in the order
                // Ende, Frist, id to match the three ? markers.
                var cmd = connector.CreateCommand(sql);
                cmd.Parameters.Add(connector.CreateParameter(row["bezahlt_am"]));
                cmd.Parameters.Add(connector.CreateParameter(row["fällig_am"]));
                cmd.Parameters.Add(connector.CreateParameter(row["#Vorgang"]));
                // Exactly one gbvorgang row must be updated. If zero or several are affected, the
                // method throws and the rows that follow are not processed.
                if (cmd.ExecuteNonQuery() != 1)
                    throw new Exception("update fehlgeschlagen");
            }
        }

        public void SetAngewiesenAm()
        {
            // A row is filled only if angewiesen_am is null, fällig_am is set and fällig_am is
            // earlier than now in Central European time, cut to whole seconds. A fällig_am from
            // yesterday is filled; one later today is not.
            string sql =
@"
update gbeingangsrechnung 
set angewiesen_am = fällig_am 
where angewiesen_am is null and fällig_am is not null and fällig_am<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and Lastschrift = 1
			";
            var c = connector.CreateCommand(sql);
            c.ExecuteNonQuery();
        }
    }
}
