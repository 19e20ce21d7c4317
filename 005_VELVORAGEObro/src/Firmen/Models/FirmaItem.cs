/*
 * Company row read from an OleDbDataReader in a single constructor call. Its properties have only
 * getters or private setters, so values do not change after construction.
 */
using VELVORA.Core.Contracts.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Firmen.Models
{
    public class FirmaItem : ISelectionItem
    {
        private int id = -1;
        private string kurzname = string.Empty;
        private string name = string.Empty;
        private int adressId = -1;
        private string lizenzname = string.Empty;

        public int Id
        {
            get
            {
                return this.id;
            }
        }

        public string Kurzname
        {
            get
            {
                return this.kurzname;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public int AdressId
        {
            get
            {
                return this.adressId;
            }
        }

        public string Lizenzname
        {
            get
            {
                return lizenzname;
            }
        }

        public long Rechnungsnr
        {
            get;
            private set;
        }

        public string Stammnummer
        {
            get;
            private set;
        }

        public long Angebotsnr
        {
            get;
            private set;
        }

        public string _DatevXml
        {
            get;
            private set;
        }

        private bool aktiv;
        public bool Aktiv
        {
            get { return aktiv; }
        }

        /// <summary>
        /// The reader must sit on a row that contains every listed column. ID and #Adresse must
        /// hold Int32, and Rechnungsnr and Angebotsnr must hold Int64, because unboxing a DBNull or
        /// another type throws InvalidCastException.
        /// </summary>
        public FirmaItem(OleDbDataReader dataReader)
        {
            this.id = (int)dataReader["ID"];
            // String columns read with "as string" become null on DBNull, which replaces the
            // empty-string field defaults. Only Stammnummer falls back to string.Empty.
            this.kurzname = dataReader["Kurzname"] as string;
            this.name = dataReader["Name"] as string;
            this.adressId = (int)dataReader["#Adresse"];
            this.lizenzname = dataReader["Lizenzname"] as string;
            this.Rechnungsnr = (long)dataReader["Rechnungsnr"];
            this.Stammnummer = dataReader["Stammnummer"] is string ? dataReader["Stammnummer"] as string : string.Empty;
            this.Angebotsnr = (long)dataReader["Angebotsnr"];
            this._DatevXml = dataReader["_datevXML"] as string;
            // A DBNull or non-bool Aktiv value yields false.
            this.aktiv = (dataReader["Aktiv"] as bool?).GetValueOrDefault();
        }
    }
}
