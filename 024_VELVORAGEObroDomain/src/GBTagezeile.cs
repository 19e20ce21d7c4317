/*
 * Maps a GBTagezeile row, one logged entry per employee, date and activity type. It holds actual
 * and target durations, costs, distance, a billing link and optional references to an order and an
 * employee group. Unlike most entities here it has no constructor, because it owns no collections.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTagezeile")]
    public class GBTagezeile
    {
        public int ID { get; set; }

        [Column(TypeName = "date")]
        public DateTime Datum { get; set; }

        public bool abgerechnet { get; set; }

        [Column("#Auftrag")]
        public int? C_Auftrag { get; set; }

        [Column("_Sortierung")]
        public int? C_Sortierung { get; set; }

        [Column("#Mitarbeiter")]
        public int C_Mitarbeiter { get; set; }

        [Column("#Tätigkeitsart")]
        public int C_Tätigkeitsart { get; set; }

        /// <summary>
        /// The names "_Ist#Dauer" and "Soll#Dauer" contain '#', so they are mapped onto C_Ist_Dauer
        /// and Soll_Dauer. Both are single-precision floats.
        /// </summary>
        [Column("_Ist#Dauer")]
        public float C_Ist_Dauer { get; set; }

        [Column("Soll#Dauer")]
        public float Soll_Dauer { get; set; }

        [Column("_km")]
        public int? C_km { get; set; }

        /// <summary>
        /// C_Kosten is non-nullable money, so it is written as 0 when unset and keeps four decimal
        /// places.
        /// </summary>
        [Column("_Kosten", TypeName = "money")]
        public decimal C_Kosten { get; set; }

        public string Bemerkung { get; set; }

        public bool Privat { get; set; }

        [Column("_Master")]
        public int? C_Master { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? Start_Uhrzeit { get; set; }

        /// <summary>
        /// This links the row to a GBRechnungsdatenArtikelstamm entry. That class declares a
        /// GBTagezeile collection, which matches the navigation below.
        /// </summary>
        [Column("_RechnungsdatenArtikelstamm")]
        public int? C_RechnungsdatenArtikelstamm { get; set; }

        /// <summary>
        /// The column name "#Mitarbeitergruppe#abrechnen_als" becomes
        /// C_Mitarbeitergruppe_abrechnen_als. It is nullable, so a row can have no group.
        /// </summary>
        [Column("#Mitarbeitergruppe#abrechnen_als")]
        public int? C_Mitarbeitergruppe_abrechnen_als { get; set; }

        [Column("_AbrechnungsartGUID")]
        public Guid? C_AbrechnungsartGUID { get; set; }

        public float? Pause { get; set; }

        /// <summary>
        /// The nullable bool allows three states: true, false, and null for not recorded.
        /// </summary>
        public bool? außerorts { get; set; }

        public int? Beifahrer { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter { get; set; }

        public virtual GBMitarbeitergruppe GBMitarbeitergruppe { get; set; }

        public virtual GBRechnungsdatenArtikelstamm GBRechnungsdatenArtikelstamm { get; set; }

        public virtual GBTätigkeitsart GBTätigkeitsart { get; set; }
    }
}
