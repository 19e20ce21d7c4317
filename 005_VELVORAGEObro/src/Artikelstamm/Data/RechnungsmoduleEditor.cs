/*
 * Looks up and deletes rows in an in-memory table of Rechnungsmodul rows. Before a delete it
 * checks the database, so a module whose artikel appear in invoices is kept.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    class RechnungsmoduleEditor
    {
        private readonly DataTable table;
        private readonly DataRow row;
        private readonly IDbConnector connector;

        /// <summary>
        /// Takes the table from the row; the other constructor leaves the row field unset.
        /// </summary>
        public RechnungsmoduleEditor (DataRow row, IDbConnector connector)
        {
            table = row.Table;
            this.row = row;
            this.connector = connector;
        }

        public RechnungsmoduleEditor (DataTable table, IDbConnector connector)
        {
            this.table = table;
            this.connector = connector;
        }

        /// <summary>
        /// DataTable.Select finds rows by Name; First throws InvalidOperationException when no row
        /// matches, and when names repeat the first match wins.
        /// </summary>
        public int GetIdFromName (string modulName)
        {
            string filter = string.Format("Name = '{0}'", modulName);
            return Convert.ToInt32(table.Select(filter).First()["ID"]);
        }

        public string GetNameFromId (object id)
        {
            string filter = string.Format("ID = '{0}'", id);
            return table.Select(filter).First()["Name"].ToString();
        }

        /// <summary>
        /// Delete marks the row as deleted in the DataTable; nothing is written to the database
        /// here.
        /// </summary>
        public void DeleteModule(string modulName)
        {
            if (!ExistsRechnungenZuLv(modulName))
            {
                string filter = string.Format("Name = '{0}'", modulName);
                table.Select(filter).First().Delete();
            }
            else
                throw new NotSupportedException(string.Format(ml.ml_string(5482, "Das Leistungsverzeichnis \"{0}\" kann nicht gelöscht werden, da bereits Rechnungen mit Artikeln darin geschrieben wurden."), modulName));
        }

        private bool ExistsRechnungenZuLv(string modulName)
        {
            // Counts invoice artikel rows whose artikel belongs to a module with the given name,
            // bound to the ? parameter.
            string sql = @"
				SELECT COUNT(GBRechnungsmodul.ID) from GBRechnungsdatenArtikelstamm
				join GBArtikelstamm on GBArtikelstamm.ID = GBRechnungsdatenArtikelstamm.#Artikelstamm
				join GBRechnungsmodul on GBRechnungsmodul.ID = GBArtikelstamm.#Rechnungsmodul
				where GBRechnungsmodul.Name = ?
				";

            return connector.ExecuteScalar<int>(sql, modulName) > 0;
        }
    }
}
