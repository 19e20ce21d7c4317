/*
 * Exposes one article row as read-only typed properties, each reading its value through the
 * GetValue helper of the DataRowItem base class, which also keeps the row given to the
 * constructor. Only LeistungsVerzeichnisId and ArtNummer name their column explicitly; the other
 * getters call GetValue without a column name.
 */
using System.Data;
using System.Data.OleDb;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// Artikel text
    /// </summary>
    public class Artikel : DataRowItem
    {
  
        /// <summary>
        /// ID of LVVerzeichnis
        /// </summary>
        public int LeistungsVerzeichnisId
        {
            get
            {
                // Reads the '#Leistungsverzeichnis' column, the same column that ArtikelsQuery
                // filters on.
                return GetValue<int>("#Leistungsverzeichnis");
            }
        }

        /// <summary>
        /// ArtNummer
        /// </summary>
        public string ArtNummer
        {
            get
            {
                return GetValue<string>("artikelNummer");
            }
        }

        /// <summary>
        /// Bezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                // Called without a column name, like the remaining getters below; which column is
                // read is decided inside GetValue.
                return GetValue<string>();
            }
        }

        /// <summary>
        /// Beschreibung
        /// </summary>
        public string Beschreibung
        {
            get
            {
                return GetValue<string>();
            }
        }

        /// <summary>
        /// Einzelpreis
        /// </summary>
        public decimal EinzelPreis
        {
            get
            {
                return GetValue<decimal>();
            }
        }

        /// <summary>
        /// Konto
        /// </summary>
        public int Konto
        {
            get
            {
                return GetValue<int>();
            }
        }

        /// <summary>
        /// EinkaufsPreis
        /// </summary>
        public decimal? EinkaufsPreis
        {
            get
            {
                // Declared nullable, unlike EinzelPreis, so this property can report a purchase
                // price as absent.
                return GetValue<decimal?>();
            }
        }

        /// <summary>
        /// Datarow contstructor.
        /// </summary>
        /// <param name="dataRow"></param>
        public Artikel(DataRow dataRow)
            : base(dataRow)
        {
        }
    }
}
