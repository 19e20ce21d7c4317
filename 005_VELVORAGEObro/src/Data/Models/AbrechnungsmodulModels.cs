/*
 * Wraps rows of the GBRechnungsmodul table as AbrechnungsModul objects whose properties read and
 * write the underlying DataRow columns directly, so every change lands in the repository's
 * DataTable. AbrechnungsModule loads the whole table once in its constructor and builds fresh
 * wrappers on each query. The Leistungsverzeichnis queries narrow that set, either by the
 * _KlassenName column or by a case-insensitive name match. A new entry takes two steps:
 * NewLeistungsVerzeichnis creates a detached row with its class name preset, and
 * AddLeistungsVerzeichnis attaches that row to the table once the caller has filled it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data.Models
{
    class AbrechnungsModul
    {
        public DataRow DataRow { get; private set; }

        public int Id
        {
            get
            {
                // Direct cast, so a DBNull value throws InvalidCastException, unlike the string
                // properties, which yield null for it.
                return (int)DataRow["Id"];
            }
        }
        public string KurzName
        {
            get
            {
                return DataRow["KurzName"] as string;
            }
            set
            {
                DataRow["KurzName"] = value;
            }
        }
        public string Name
        {
            get
            {
                return DataRow["Name"] as string;
            }
            set
            {
                DataRow["Name"] = value;
            }
        }
        public string KlassenName
        {
            get
            {
                return DataRow["_KlassenName"] as string;
            }
            set
            {
                DataRow["_KlassenName"] = value;
            }
        }

        public AbrechnungsModul(DataRow dataRow)
        {
            this.DataRow = dataRow;
        }
    }

    class AbrechnungsModule : DataTableRepository
    {
        private const string select = @"
SELECT * 
FROM GBRechnungsmodul
";

        public AbrechnungsModule(IDbConnector connector)
            : base(connector, select)
        {
            this.Load();
        }

        public IQueryable<AbrechnungsModul> GetAbrechnungsmodule()
        {
            // Each call wraps the current rows anew; the wrappers share the DataRow objects, so
            // edits through any of them change the same row.
            return dataTable.AsEnumerable().Select(row => new AbrechnungsModul(row)).AsQueryable();
        }

        public IQueryable<AbrechnungsModul> GetLeistungsVerzeichnisse()
        {
            return GetAbrechnungsmodule().Where(modul => modul.KlassenName == "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul");
        }

        public IQueryable<AbrechnungsModul> GetLeistungsVerzeichnisByName(string name)
        {
            // With ignoreCase set to true the match is case-insensitive, so "Abc" matches "ABC".
            return GetAbrechnungsmodule()
                .Where(modul => string.Compare(modul.DataRow["Name"].ToString(),name, true)==0);
        }

        public IQueryable<AbrechnungsModul> GetLeistungsVerzeichnisByKurzname(string kurzname)
        {
            return GetAbrechnungsmodule()
                .Where(modul => string.Compare(modul.DataRow["Kurzname"].ToString(), kurzname, true) == 0);
        }

        public AbrechnungsModul NewLeistungsVerzeichnis()
        {
            // The row is created from the table's schema but not added; it stays detached until
            // AddLeistungsVerzeichnis is called with it.
            return new AbrechnungsModul(dataTable.NewRow()) { KlassenName = "VELVORA.GEObüro.Abrechnungsmodule.LV.LVAbrechnungsmodul" };
        }
        public void AddLeistungsVerzeichnis(AbrechnungsModul abrechnungsModul)
        {
            dataTable.Rows.Add(abrechnungsModul.DataRow);
        }

    }





}
