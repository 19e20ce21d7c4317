/*
 * Repository for the details table that counts how many of its loaded rows refer to a given
 * address, on top of the key-column default set by its base class.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public class DetailsGBAuftragAdresseRepository : FkColumnRepository
    {
        public static string AuftragAdresseDetailsTableName { get; } = "AuftragAdresseDetails";

        public DetailsGBAuftragAdresseRepository(IDbConnector connector,
                                                 BaseGBAuftragAdresseQuery query,
                                                 string fkColumnName,
                                                 Lazy<IIdSelections> idSelections)
                                                      : base(connector, query, fkColumnName, idSelections)
        {
        }

        /// <summary>
        /// Counts rows in the loaded DataTable, not in the database, so unsaved additions and edits
        /// are included.
        /// </summary>
        public int CountAdresseId(int adresseId)
        {
            int result = this.DataTable
                             .AsEnumerable()
                             .Where(row => GetAdressIdFromRow(row) == adresseId)
                             .Count();

            return result;
        }

        private int GetAdressIdFromRow(DataRow row)
        {
            // Deleted rows map to -1, so they are never counted for any id other than -1.
            if (row.RowState == DataRowState.Deleted)
            {
                return -1;
            }

            return (int)row["#adresse"];
        }
    }
}
