/*
 * Loads the GBRechnungsmodul rows whose class name is among the licensed module classes, then adds
 * unique constraints on Kurzname and on Name to the table. New modules get a checked name, a
 * random unique Kurzname and the LVAbrechnungsmodul class name. Archive modules are found by name,
 * using a localized suffix, or else created hidden with the source's account and booking type.
 * Readers skip deleted and detached rows and wrap each one in a Rechnungsmodul that shares the
 * AbrechnungsmodulManager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
    public class RechnungsmoduleRepository : DataTableRepository
    {

        #region private Felder

        private readonly AbrechnungsmodulManager abrechnungsmodulManager;

        #endregion

        #region private Eigenschaften

        const string selectRechnungsmodul = @"
			SELECT GBRechnungsmodul.[ID]
      ,GBRechnungsmodul.[Kurzname]
      ,GBRechnungsmodul.[Name]
      ,GBRechnungsmodul.[_Klassenname]
			,GBRechnungsmodul.[Buchungsart]
			,GBRechnungsmodul.[#Konto]
			,GBRechnungsmodul.[#Abschlagskonto]
			,GBRechnungsmodul.[Ausblenden]
			FROM [GBRechnungsmodul]
			WHERE GBRechnungsmodul.[_Klassenname] in ({0})
			ORDER BY GBRechnungsmodul.[Name]
";

        /// <summary>
        /// Evaluated once, when the constructor passes it to the base, so the licensed class list
        /// is fixed for this repository. The string from GetLizensierteKlassennamenSql is placed as
        /// it is inside IN (...).
        /// </summary>
        private static string Select
        {
            get
            {
                var classNames = Abrechnungsmodul.GetLizensierteKlassennamenSql();
                return string.Format(selectRechnungsmodul, classNames);
            }
        }

        #endregion

        #region Konstruktoren

        public RechnungsmoduleRepository(IDbConnector connector, AbrechnungsmodulManager abrechnungsmodulManager)
            : base(connector, Select)
        {
            this.abrechnungsmodulManager = abrechnungsmodulManager;
            Load();
            // The constraints are added after Load, so loaded rows with a duplicate Kurzname or
            // Name make adding them throw.
            InitializeConstraints();
        }

        #endregion

        #region öffentliche Methoden

        public void InitializeConstraints()
        {
            // false makes these unique constraints, not primary keys.
            DataTable.Constraints.Add("uk_kurzname", dataTable.Columns["Kurzname"], false);
            DataTable.Constraints.Add("uk_name", dataTable.Columns["Name"], false);
        }

        /// <summary>
        /// Checks run in this order: empty name, a name already in the table (added and hidden rows
        /// count, deleted rows do not), then a length over 80. The duplicate check gives a
        /// localized message before the uk_name constraint would reject the row.
        /// </summary>
        public IRechnungsmodul Add(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException(ml.ml_string(4531, "Es wurde kein Name eingegeben."));
            }
            if (ExistsModulName(name))
            {
                throw new ArgumentException(string.Format(ml.ml_string(5483, "Ein Element mit dem Namen \"{0}\" existiert bereits."), name));
            }
            if (name.Length > 80)
            {
                throw new ArgumentException(string.Format(ml.ml_string(5484, "Der Name \"{0}\" ist zu lang für das neue Leistungsverzeichnis."), name));
            }

            var dataRow = CreateNewRow(name);
            dataTable.Rows.Add(dataRow);
            return new Rechnungsmodul(dataRow, abrechnungsmodulManager);
        }

        /// <summary>
        /// Returns null when no live row has the id. int.Equals(object) matches only a boxed int,
        /// the type Rechnungsmodul.Id also casts to.
        /// </summary>
        public string GetRechnungsmodulName(int modulId)
        {
            return dataTable.AsEnumerable()
                     .Where(row => row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                     .Where(row => modulId.Equals(row["ID"]))
                     .Select(row => row["Name"].ToString())
                     .FirstOrDefault();
        }

        /// <summary>
        /// Example: with the default text, module "Tiefbau" gives "Tiefbau - Archiviert"; an
        /// existing module with that name is returned, otherwise one is created. If no module is
        /// named modulName, modulSource is null and creating the archive throws when it reads
        /// modulSource.Konto.
        /// </summary>
        public IRechnungsmodul GetArchiveFor(string modulName)
        {
            var archiveName = string.Format(ml.ml_string(5485, "{0} - Archiviert"), modulName);
            var modulSource = GetRechnungsmodule().FirstOrDefault(o => o.Name == modulName);
            return GetArchiveWith(archiveName, modulSource);
        }

        private IRechnungsmodul GetArchiveWith(string archiveName, IRechnungsmodul modulSource)
        {
            var rechnungsmodule = GetRechnungsmodule();
            if (rechnungsmodule.Count(o => o.Name == archiveName) != 0)
            {
                return rechnungsmodule.First(o => o.Name == archiveName);
            }
            return CloneForArchive(archiveName, modulSource);
        }

        /// <summary>
        /// Add returns its wrapper, but the archive is looked up again by name; Add's length check
        /// can reject the longer archive name. Only Konto and Buchungsart are copied, so
        /// Abschlagskonto stays unset, and the archive starts hidden.
        /// </summary>
        private IRechnungsmodul CloneForArchive(string archiveName, IRechnungsmodul modulSource)
        {

            Add(archiveName);
            var archive = GetRechnungsmodule().First(o => o.Name == archiveName);
            archive.Konto = modulSource.Konto;
            archive.Buchungsart = modulSource.Buchungsart;
            archive.Ausblenden = true;
            return archive;
        }

        public int GetRechnungsModulIdBy(int artikelId)
        {
            var sql = $@"
SELECT #Rechnungsmodul 
FROM GBArtikelstamm
WHERE ID={artikelId}";

            // Reads the database directly; an unknown article id yields 0, because Convert.ToInt32
            // turns null into 0.
            return Convert.ToInt32(connector.CreateCommand(sql).ExecuteScalar());
        }

        #endregion

        #region private Methoden

        private DataRow CreateNewRow(string name)
        {
            var dataRow = dataTable.NewRow();
            dataRow["Name"] = name;
            dataRow["_Klassenname"] = "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul";
            dataRow["Kurzname"] = GetNewKurzname();
            dataRow["Ausblenden"] = false;
            return dataRow;
        }

        public IEnumerable<IRechnungsmodul> GetRechnungsmodule()
        {
            // Lazy, so each enumeration rereads the table and makes new wrappers; sorting uses the
            // Name column value.
            return dataTable.AsEnumerable()
                .Where(row => row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                .OrderBy(row => row["Name"])
                .Select(row => new Rechnungsmodul(row, abrechnungsmodulManager));
        }

        /// <summary>
        /// Takes the first 12 characters of a new GUID's string form (8 hex digits, a hyphen, 3
        /// more) and retries while the table already has that Kurzname; the database is not
        /// checked.
        /// </summary>
        private string GetNewKurzname()
        {
            string kurzname;
            do
            {
                kurzname = Guid.NewGuid().ToString().Substring(0, 12);
            } while (ExistsKurzname(kurzname));
            return kurzname;
        }

        private bool ExistsKurzname(string kurzname)
        {
            // No quote escaping is needed, because a generated Kurzname holds only hex digits and
            // a hyphen.
            var rows = dataTable.Select(String.Format("Kurzname = '{0}'", kurzname));
            return rows.Count() > 0;
        }

        private bool ExistsModulName(string modulName)
        {
            // Quotes are doubled for the filter expression. Matching follows the table's
            // CaseSensitive setting, so unless it is case-sensitive, "Tiefbau" matches "TIEFBAU".
            var rows = dataTable.Select(String.Format("[Name] = '{0}'", modulName?.Replace("'", "''")));
            return rows.Count() > 0;
        }

        #endregion
    }
}
