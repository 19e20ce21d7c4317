/*
 * Maps a booking row of GBBuchung, which can also be filled directly from a System.Data.DataRow.
 * The DataRow constructor always reads ID and copies every other column only when the row's table
 * contains it, so a partial query result leaves the missing fields at their defaults. The static
 * ColumnName fields hold column names for code that builds or reads such tables. Unverändert is
 * not mapped and exists only in memory.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBuchung")]
    public class GBBuchung
    {
        /// <summary>
        /// ID is read without a presence check. A table without an 'ID' column throws
        /// ArgumentException, and a DBNull value throws InvalidCastException on the cast.
        /// </summary>
        public GBBuchung(System.Data.DataRow row)
        {
            ID = (int)row["ID"];

            if (ExistColumn(row, "#Rechnung"))
                C_Rechnung = row["#Rechnung"] as int?;

            if (ExistColumn(row, "Datum"))
                Datum = (System.DateTime)row["Datum"];

            if (ExistColumn(row, "Betrag"))
                Betrag = (decimal)row["Betrag"];

            if (ExistColumn(row, "#Konto"))
                C_Konto = (int)row["#Konto"];

            // 'as float?' only matches a boxed Single. If the column holds a double, UStSatz
            // quietly becomes null.
            if (ExistColumn(row, "UStSatz"))
                UStSatz = row["UStSatz"] as float?;

            if (ExistColumn(row, "#Buchungsart"))
                C_Buchungsart = row["#Buchungsart"] as int?;

            if (ExistColumn(row, "buchen"))
                buchen = (bool)row["buchen"];

            if (ExistColumn(row, "Belegnr"))
                Belegnr = row["Belegnr"] as string;

            if (ExistColumn(row, "Buchungstext"))
                Buchungstext = row["Buchungstext"] as string;

            if (ExistColumn(row, "RechnungsNr"))
                RechnungsNr = row["RechnungsNr"] as string;

            if (ExistColumn(row, "#Konto#Gegenkonto"))
                C_Konto_Gegenkonto = row["#Konto#Gegenkonto"] as int?;

            if (ExistColumn(row, "#Firma"))
                C_Firma = (int)row["#Firma"];

            if (ExistColumn(row, "#Eingangsrechnung"))
                C_Eingangsrechnung = row["#Eingangsrechnung"] as int?;

            if (ExistColumn(row, "#Nebenkosten"))
                C_Nebenkosten = row["#Nebenkosten"] as int?;

            if (ExistColumn(row, "#Kostenstelle"))
                C_Kostenstelle = row["#Kostenstelle"] as int?;

            if (ExistColumn(row, "Signatur"))
                Signatur = row["Signatur"] as string;
        }

        /// <summary>
        /// This constructor leaves every property at its default. It serves the mapper and callers
        /// that set the properties themselves.
        /// </summary>
        public GBBuchung()
        {

        }

        public int ID { get; set; }

        [Column("#Rechnung")]
        public int? C_Rechnung { get; set; }

        /// <summary>
        /// smalldatetime stores whole minutes, so seconds are rounded to the nearest minute when
        /// saved.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public System.DateTime Datum { get; set; }

        /// <summary>
        /// The SQL money type keeps four decimal places.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Betrag { get; set; }

        [Column("#Konto")]
        public int C_Konto { get; set; }

        public float? UStSatz { get; set; }

        [Column("#Buchungsart")]
        public int? C_Buchungsart { get; set; }

        public bool buchen { get; set; }

        [StringLength(20)]
        public string Belegnr { get; set; }

        [StringLength(50)]
        public string Buchungstext { get; set; }

        [StringLength(20)]
        public string RechnungsNr { get; set; }

        [Column("#Konto#Gegenkonto")]
        public int? C_Konto_Gegenkonto { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        [Column("#Eingangsrechnung")]
        public int? C_Eingangsrechnung { get; set; }

        [Column("#Nebenkosten")]
        public int? C_Nebenkosten { get; set; }

        [Column("#Kostenstelle")]
        public int? C_Kostenstelle { get; set; }

        /// <summary>
        /// Signatur is required, but the DataRow constructor leaves it null when the table has no
        /// 'Signatur' column, so such an object fails validation until Signatur is set.
        /// </summary>
        [Required]
        [StringLength(500)]
        public string Signatur { get; set; }

        public virtual GBBuchungsart GBBuchungsart { get; set; }
        public virtual GBEingangsrechnung GBEingangsrechnung { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual GBKonto GBKonto { get; set; }
        /// <summary>
        /// GBKonto and GBKonto1 correspond to the two account columns '#Konto' and
        /// '#Konto#Gegenkonto'. This class does not mark which is which.
        /// </summary>
        public virtual GBKonto GBKonto1 { get; set; }
        public virtual GBKostenstelle GBKostenstelle { get; set; }
        public virtual GBNebenkosten GBNebenkosten { get; set; }
        public virtual GBRechnung GBRechnung { get; set; }

        /// <summary>
        /// NotMapped keeps this flag out of the table. The DataRow constructor never reads it, even
        /// though ColumnNameUnverändert names such a column.
        /// </summary>
        [NotMapped]
        public bool? Unverändert { get; set; }

        /// <summary>
        /// This checks the row's owning DataTable, so the answer is the same for every row of that
        /// table. DataColumnCollection lookups ignore case.
        /// </summary>
        private bool ExistColumn(System.Data.DataRow row, string columnName)
        {
            return row.Table.Columns.Contains(columnName);
        }

        /// <summary>
        /// The constructor uses its own string literals, not these constants, so changing a
        /// constant does not change what the constructor reads.
        /// </summary>
        public static readonly string ColumnNameUnverändert = "Unverändert";
        public static readonly string ColumnNameSignatur = "Signatur";
        public static readonly string ColumnNameRechnung = "#Rechnung";
        public static readonly string ColumnNameEingangsrechnung = "#Eingangsrechnung";
        public static readonly string ColumnNameFirma = "#Firma";
        public static readonly string ColumnNameDatum = "Datum";
        public static readonly string ColumnNameBetrag = "Betrag";
        /// <summary>
        /// This is spelled 'UstSatz', while the constructor reads 'UStSatz'. Because DataTable
        /// column lookups ignore case, both find the same column.
        /// </summary>
        public static readonly string ColumnNameUstSatz = "UstSatz";
        public static readonly string ColumnNameBuchen = "buchen";
        public static readonly string ColumnNameBuchungsart = "#Buchungsart";
        public static readonly string ColumnNameKonto = "#Konto";
        public static readonly string ColumnNameNebenkosten = "#Nebenkosten";
        public static readonly string ColumnNameId = "ID";
    }
}
