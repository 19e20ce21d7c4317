/*
 * Entity Framework mapping of the _GBKaufartikel table, tying each row to one GBAuftrag and
 * optionally to one C_GBArtikel.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("_GBKaufartikel")]
    public partial class C_GBKaufartikel
    {
        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        public int Ansatznr { get; set; }

        [StringLength(50)]
        public string RechPosition { get; set; }

        /// <summary>
        /// Nullable, unlike C_Auftrag, so a row need not name an article.
        /// </summary>
        [Column("#Artikel")]
        public int? C_Artikel { get; set; }

        /// <summary>
        /// Anzahl and Rabatt are double and carry binary rounding, while the money columns are
        /// decimal; nothing in this class computes Gesamtpreis from them.
        /// </summary>
        public double? Anzahl { get; set; }

        [Column(TypeName = "money")]
        public decimal? Gesamtpreis { get; set; }

        public int? Postentyp { get; set; }

        public string Rechnungstext { get; set; }

        public double? Rabatt { get; set; }

        [Column(TypeName = "money")]
        public decimal? Materialanteil { get; set; }

        public virtual C_GBArtikel C_GBArtikel { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
