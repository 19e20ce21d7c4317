using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.OleDb
{
    public partial class OleDbAuftragRepository : IAuftragRepository
    {
        private readonly IDbConnector connector;

        public OleDbAuftragRepository(IDbConnector connector)
        {
            this.connector = connector;
        }

        /// <summary>
        /// A null number is looked up as an empty string, so it only matches orders whose Nummer is
        /// empty.
        /// </summary>
        public bool Exist(string nummer)
        {
            return connector.ExecuteScalar<int>(@"
SELECT Count(ID)
FROM GBAuftrag
WHERE Nummer = ?", nummer ?? string.Empty) > 0;
        }

        /// <summary>
        /// Returns the order number only when the order was locked before the given date; otherwise
        /// the result is empty.
        /// </summary>
        public string GetAuftragsNummer(DateTime date, int auftragsID)
        {
            string query = $@"
select Nummer
from GBAuftrag
where gesperrt_seit< ? and ID= ?";
            return connector.ExecuteScalar<string>(query, date, auftragsID);
        }

        /// <summary>
        /// Lists the user-data column names in brackets, ready to paste into SQL, leaving out the
        /// key column _#Auftrag. Reads SQL Server catalog views.
        /// </summary>
        public IEnumerable<string> GetAuftragUserdatenSpalten()
        {
            var query = $@"
				select '['+name+']' from sys.columns 
				where object_id = (select object_id from sys.tables where sys.tables.name = 'GBAuftragUserdaten')
				and name <> '_#Auftrag'";
            var table = new DataTable();
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(query))
            {
                adapter.Fill(table);
            }
            foreach (DataRow row in table.Select())
            {
                yield return (string) row[0];
            }
        }

        /// <summary>
        /// The result is inverted: true when no link exists between the order's type and the
        /// activity type.
        /// </summary>
        public bool IsTätigkeitsartErlaubt(int auftragId, int tätigkeitsartId)
        {
            var query = $@"
SELECT COUNT(a.ID) Anzahl
FROM GBAuftrag a
JOIN GBAuftragsartTätigkeitsart at ON a.#Auftragsart=at.#Auftragsart
WHERE at.#Tätigkeitsart={tätigkeitsartId} AND a.ID={auftragId};
";
            return connector.ExecuteScalar<int>(query) == 0;
        }

        public bool IsArchiviert(int auftragId)
        {
            var query = $@"
SELECT archiviert
FROM GBAuftrag
WHERE ID={auftragId};
";
            // A missing order or a NULL flag counts as not archived.
            return connector.ExecuteScalar<bool?>(query).GetValueOrDefault();
        }
    }
}
