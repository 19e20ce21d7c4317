/*
 * Reads and writes GBKostatWeb rows through the connector and the shared KostatQuery. Load and
 * LoadForSend reconfigure that query before loading, and Add stamps new rows with the query's
 * current Id. That means the order of calls decides which billing record a row belongs to.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
    public class KostatRepository : DataTableRepository
    {
        private readonly IGEObüroParameter parameter;

        public KostatRepository(Core.Contracts.Data.IDbConnector connector, IGEObüroParameter parameter, KostatQuery query) : base(connector, query)
        {
            this.parameter = parameter;
        }
         
        /// <summary>
        /// Runs directly on the database and removes every row for the given billing record.
        /// </summary>
        public void Delete(int ansatzId)
        {
            var deleteStatement = string.Format("DELETE GBKostatWeb WHERE #Rechnungsdaten={0}", ansatzId);
            connector.ExecuteNonQuery(deleteStatement);
        }

        /// <summary>
        /// Selects all rows for one record, including ones already sent.
        /// </summary>
        public void Load(int ansatzId)
        {
            ((IIdSupporting)Query).Id = ansatzId;
            ((KostatQuery)Query).OnlyForSending = false;
            Load();
        }

        /// <summary>
        /// Adds a row to the loaded table, taking #Rechnungsdaten from the query's Id, which
        /// reflects the most recent Load call.
        /// </summary>
        public void Add(string content, Exception ex = null, int? webId = null)
        {
            var idSupporter = (IIdSupporting)Query;
            var row = dataTable.NewRow();
            row["Daten"] = content;
            row["#Benutzer"] = parameter.UserID;
            row["Datum"] = DateTime.Now;
            row["Gesendet_am"] = DateTime.Now;
            row["#Rechnungsdaten"] = idSupporter.Id;
            // A null webId is stored as DBNull, which is what the WebId IS NULL filters count as
            // unsent.
            row["WebId"] = (object)webId ?? DBNull.Value;
            if (ex != null)
            {
                row["Fehler"] = ex.Message;
            }
            dataTable.Rows.Add(row);
        }
        /// <summary>
        /// Counts unsent rows across all billing records.
        /// </summary>
        public int CountDataToSend()
        {
            string webIdNotExist = "SELECT count(ID) FROM GBKostatWeb WHERE WebId IS NULL;";
            return connector.ExecuteScalar<int>(webIdNotExist);
        }

        /// <summary>
        /// Reads the WebId for one record straight from the database.
        /// </summary>
        public int? GetWebId(int ansatzId)
        {
            string sql = string.Format("SELECT WebId FROM GBKostatWeb WHERE #Rechnungsdaten={0}", ansatzId);
            int? existingByAnsatzId = connector.ExecuteScalar<int?>(sql);
            return existingByAnsatzId;
        }

        public void LoadForSend()
        {
            var query = (KostatQuery)Query;
            // A null Id drops the record filter, so unsent rows of every record are loaded.
            query.Id = null;
            query.OnlyForSending = true;
            Load();
        }
    }
}
