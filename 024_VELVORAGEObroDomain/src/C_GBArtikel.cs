/*
 * Entity Framework mapping of the _GBArtikel table, linking each row to one
 * C_GBLeistungsverzeichnis and to a collection of C_GBKaufartikel rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("_GBArtikel")]
    public partial class C_GBArtikel
    {
        public C_GBArtikel()
        {
            // An empty set here lets code add entries to a new instance without a null check.
            this.C_GBKaufartikel = new HashSet<C_GBKaufartikel>();
        }

        public int ID { get; set; }

        /// <summary>
        /// The column name contains '#', which a C# identifier can't, so the attribute maps the
        /// column by name.
        /// </summary>
        [Column("#Leistungsverzeichnis")]
        public int C_Leistungsverzeichnis { get; set; }

        [StringLength(12)]
        public string artikelNummer { get; set; }

        [StringLength(80)]
        public string Bezeichnung { get; set; }

        public string Beschreibung { get; set; }

        /// <summary>
        /// money columns keep four decimal places; null means no price is stored.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Einzelpreis { get; set; }

        public int? Konto { get; set; }

        [Column(TypeName = "money")]
        public decimal? Einkaufspreis { get; set; }

        public virtual C_GBLeistungsverzeichnis C_GBLeistungsverzeichnis { get; set; }

        public virtual ICollection<C_GBKaufartikel> C_GBKaufartikel { get; set; }
    }
}
