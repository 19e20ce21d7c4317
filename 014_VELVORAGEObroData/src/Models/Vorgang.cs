using System;
using System.Data;

namespace VELVORA.GEObüro.Data.Models
{
    /// <summary>
    /// A row of GBVorgang as the rules of its Vorgangsart read and set it; Frist is written back
    /// into the row.
    /// </summary>
    public class Vorgang
    {
        private readonly DataRow row;

        public Vorgang(DataRow row)
        {
            this.row = row;
        }

        public int VorgangsartId => (int)row["#Vorgangsart"];

        public DateTime? EditDatum => row["EditDatum"] as DateTime?;

        public DateTime? Datum
        {
            get => row["Datum"] as DateTime?;
            set => row["Datum"] = (object)value ?? DBNull.Value;
        }

        public int? DokumentId
        {
            get => row["#Dokument"] as int?;
            set => row["#Dokument"] = (object)value ?? DBNull.Value;
        }

        public DateTime? Frist
        {
            get => row["Frist"] as DateTime?;
            set => row["Frist"] = (object)value ?? DBNull.Value;
        }
    }
}
