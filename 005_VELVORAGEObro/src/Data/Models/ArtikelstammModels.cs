/*
 * Wraps rows of GBArtikelstamm as Artikelstamm objects whose properties read and write the DataRow
 * columns directly, and loads them per accounting module through the Artikelstämme repository. The
 * repository's constructor formats the module id into its select and loads at once, so its table
 * is filled with that module's rows only. New entries follow a two-step path: NewArtikelstamm
 * returns a detached row prefilled with defaults, the caller completes it, and AddArtikelstamm
 * attaches it. GetUniqueKurzname searches that loaded table, so it only sees names already fetched
 * or added in memory.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq.Expressions;

using VELVORA.GEObüro.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Data.Models
{
    class Artikelstamm
    {
        public DataRow DataRow { get; private set; }

        public int AbrechnungsModulId
        {
            get
            {
                // Direct casts on the value-type columns throw if the column holds DBNull; the
                // nullable and string properties return null instead.
                return (int)DataRow["#Rechnungsmodul"];
            }
            set
            {
                DataRow["#Rechnungsmodul"] = value;
            }
        }

        public Guid GUID
        {
            get
            {
                return (Guid)DataRow["Guid"];
            }
            set
            {
                DataRow["Guid"] = value;
            }
        }

        public Guid ArtikelKonto
        {
            get
            {
                return (Guid)DataRow["#Erlöskonto"];
            }
            set
            {
                DataRow["#Erlöskonto"] = value;
            }
        }

        public bool Aktualisieren
        {
            get
            {
                return (bool)DataRow["aktualisieren"];
            }
            set
            {
                DataRow["aktualisieren"] = value;
            }
        }

        public string Paragraph
        {
            get
            {
                return DataRow["Paragraph"] as string;
            }
            set
            {
                DataRow["Paragraph"] = value;
            }
        }

        public string KurzName
        {
            get
            {
                return DataRow["Kurzname"] as string;
            }
            set
            {
                DataRow["Kurzname"] = value;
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

        public decimal EinzelPreis
        {
            get
            {
                return (decimal)DataRow["Einzelpreis"];
            }
            set
            {
                DataRow["Einzelpreis"] = value;
            }
        }

        public decimal? EinkaufsPreis
        {
            get
            {
                // The 'as decimal?' cast yields null for DBNull, and the setter maps null back to
                // DBNull.Value, the DataRow marker for a missing value.
                return DataRow["Einkaufspreis"] as decimal?;
            }
            set
            {
                DataRow["Einkaufspreis"] = value == null ? (object)DBNull.Value: value;
            }
        }

        public string Format
        {
            get
            {
                return DataRow["Format"] as string;
            }
            set
            {
                DataRow["Format"] = value;
            }
        }

        public Umsatzsteuer Ust
        {
            get
            {
                // Any non-int value, such as DBNull, falls back to Umsatzsteuer.Normal, the same
                // default that NewArtikelstamm sets; the setter stores the enum as its int value.
                if (DataRow["Umsatzsteuer"] is int)
                    return (Umsatzsteuer)DataRow["Umsatzsteuer"];
                return Umsatzsteuer.Normal;
            }
            set
            {
                DataRow["Umsatzsteuer"] = (int)value;
            }
        }


        public DateTime? Änderungsdatum
        {   
            get
            {
                return DataRow["_Änderungsdatum"] as DateTime?;
            }
            set
            {
                DataRow["_Änderungsdatum"] = value;
            }
        }

        public bool? Benutzeränderung
        {
            get
            {
                return DataRow["_Benutzeränderung"] as bool?;
            }
            set
            {
                DataRow["_Benutzeränderung"] = value;
            }
        }

        public Artikelstamm(DataRow dataRow)
        {
            this.DataRow = dataRow;
        }
    }

    class Artikelstämme : DataTableRepository
    {
        private readonly int rechnungsmodulId;
        private const string select = @"
SELECT * 
FROM GBArtikelstamm
WHERE #Rechnungsmodul={0}";

        public Artikelstämme(int rechnungsmodulId, IDbConnector connector)
            : base(connector, string.Format(select, rechnungsmodulId))
        {
            this.rechnungsmodulId = rechnungsmodulId;
            this.Load();
        }

        public Artikelstamm NewArtikelstamm()
        {
            // Defaults for a new, still detached row: this repository's module id, a fresh Guid,
            // the update flag on, normal Umsatzsteuer, no user change, the current local time and
            // a fixed Guid for ArtikelKonto.
            return new Artikelstamm(dataTable.NewRow())
            {
                AbrechnungsModulId = this.rechnungsmodulId,
                GUID = Guid.NewGuid(),
                Aktualisieren = true,
                Ust = Umsatzsteuer.Normal,
                Benutzeränderung = false,
                Änderungsdatum = DateTime.Now,
                ArtikelKonto= new Guid("E930F0B7-C4A4-4593-B349-D922DE880D7A")
            };
        }
        protected override CommandBuilder CreateCommandBuilder(OleDbDataAdapter adapter)
        {
            // Takes the builder made by the base class and only adds _Änderungsdatum to its
            // ColumnExceptions.
            CommandBuilder builder = base.CreateCommandBuilder(adapter);
            builder.ColumnExceptions.Add("_Änderungsdatum"); // needed by trigger

            return builder;
        }

        public void AddArtikelstamm(Artikelstamm artikelstamm)
        {
            dataTable.Rows.Add(artikelstamm.DataRow);
        }

        public IEnumerable<Artikelstamm> GetArtikelstämme()
        {
            // Wraps rows lazily during enumeration, so every enumeration creates new wrappers over
            // the same rows.
            return dataTable.AsEnumerable().Select(artikel => new Artikelstamm(artikel));
        }

        internal string GetUniqueKurzname(string currentKurzname, int rechnungsmodulId)
        {
            string name = currentKurzname;
            int index = 2;
            // Single quotes are doubled to escape them in the DataTable.Select filter. Example:
            // with "Abc" and "Abc(2)" already present for this module, the loop tests "Abc", then
            // "Abc(2)", and returns "Abc(3)"; the suffix is always appended to the original name,
            // never nested.
            while (base.DataTable.Select(string.Format("Kurzname = '{0}' AND [#Rechnungsmodul]={1}", name?.Replace("'", "''"), rechnungsmodulId)).Length > 0)
            {
                name = string.Format("{0}({1})", currentKurzname, index++);
            }
            return name;
        }
    }
}
