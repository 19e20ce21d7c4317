/*
 * Wraps one row of the GBErlöskonto table as an article group, as handed out by
 * ArtikelgruppenRepository. Reads and writes go straight to the row's columns, so changes stay in
 * that DataTable and are saved with it. Empty names and null numbers are stored as DBNull.
 */
using System;
using System.Data;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Artikelstamm.Models
{
    public class Artikelgruppe : IArtikelgruppe
    {
        #region Felder

        private readonly DataRow row;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Reading columns of a Deleted row throws, so callers check this before touching Name or
        /// the other properties.
        /// </summary>
        public bool IsReadable => !(row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached);

        public String Name
        {
            get => row["Name"] as string;
            set => row["Name"] = string.IsNullOrEmpty(value) ? (object)DBNull.Value : value;
        }

        public bool Ausblenden
        {
            // A DBNull in the column reads as false.
            get => row["Ausblenden"] as bool? ?? false;
            set => row["Ausblenden"] = value;
        }

        public int? Buchungsart
        {
            get => row["Buchungsart"] as int?;
            set => row["Buchungsart"] = value is int ? (object)value : DBNull.Value;
        }

        public int? Konto
        {
            get => row["#Konto"] as int?;
            set => row["#Konto"] = value is int ? (object)value : DBNull.Value;
        }

        /// <summary>
        /// A direct cast, so a row whose GUID is DBNull throws InvalidCastException.
        /// </summary>
        public Guid Id => (Guid) row["GUID"];

        #endregion

        #region Konstruktoren

        public Artikelgruppe(DataRow row)
        {
            this.row = row;
        }

        #endregion

        #region Methoden

        public void Delete()
        {
            row.Delete();
        }

        public void Rename(string newName)
        {
            // Checked here because the Name setter would otherwise quietly turn an empty name into
            // DBNull.
            if (string.IsNullOrEmpty(newName))
            {
                throw new ArgumentException(ml.ml_string(4532, "Es wurde kein Name für das neue Artikelkonto eingegeben."));
            }

            Name = newName;
        }

        #endregion
    }
}
