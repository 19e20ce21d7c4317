/*
 * Loads every revenue account from GBErlöskonto into the base class's DataTable at construction,
 * sorted by name. New groups become added rows in that table. Readers get Artikelgruppe wrappers
 * over the live rows that are not deleted or detached. Nothing here writes to the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;


namespace VELVORA.GEObüro.Artikelstamm.Models
{
    public class ArtikelgruppenRepository : DataTableRepository
    {
        #region Konstruktoren

        const string selectArtikelgruppen = @"
		    SELECT GBErlöskonto.[GUID]
      ,GBErlöskonto.[Name]
      ,GBErlöskonto.[Buchungsart]
      ,GBErlöskonto.[#Konto]
		    ,GBErlöskonto.[Ausblenden]
		    FROM [GBErlöskonto]
		    ORDER BY GBErlöskonto.[Name]
";

        public ArtikelgruppenRepository(IDbConnector connector)
            : base(connector, selectArtikelgruppen)
        {
            // Loading in the constructor means the table is filled before any caller can Add or
            // read.
            Load();
        }

        #endregion

        #region Methoden

        public void Add(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException(ml.ml_string(4531, "Es wurde kein Name eingegeben."));
            }

            DataRow dataRow = CreateNewRow(name);
            dataTable.Rows.Add(dataRow);
        }

        private DataRow CreateNewRow(string name)
        {
            DataRow dataRow = dataTable.NewRow();
            dataRow["Name"] = name;
            dataRow["GUID"] = Guid.NewGuid();
            // New groups get Buchungsart 1; Konto and Ausblenden are left unset, and Artikelgruppe
            // reads an unset Ausblenden as false.
            dataRow["Buchungsart"] = 1;
            return dataRow;
        }

        public IEnumerable<IArtikelgruppe> GetArtikelgruppen()
        {
            // The query is lazy, so each enumeration rereads the table and builds new wrappers
            // over the same rows.
            return dataTable.AsEnumerable()
                .Where(row => row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                .OrderBy(row => row["Name"])
                .Select(row => new Artikelgruppe(row));
        }

        #endregion
    }
}
