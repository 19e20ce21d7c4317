/*
 * Maps the GBRechnungsmodul table: a required short name, display names, two optional account
 * columns, a hide flag, and navigations to its GBArtikelstamm rows and to two GBKonto rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBRechnungsmodul")]
    public class GBRechnungsmodul
    {
        public GBRechnungsmodul()
        {
            GBArtikelstamm = new HashSet<GBArtikelstamm>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Required together with StringLength(12) makes validation reject null, an empty string,
        /// or a value of 13 or more characters.
        /// </summary>
        [Required]
        [StringLength(12)]
        public string Kurzname { get; set; }

        [StringLength(80)]
        public string Name { get; set; }

        /// <summary>
        /// Column names that begin with '_' are mapped explicitly so that the property can carry
        /// the C_ prefix instead.
        /// </summary>
        [Column("_Klassenname")]
        [StringLength(200)]
        public string C_Klassenname { get; set; }

        [Column("#Konto")]
        public int? C_Konto { get; set; }

        public int? Buchungsart { get; set; }

        public bool Ausblenden { get; set; }

        [Column("#Abschlagskonto")]
        public int? C_Abschlagskonto { get; set; }

        [Column("_Name")]
        [StringLength(80)]
        public string C_Name { get; set; }

        public virtual ICollection<GBArtikelstamm> GBArtikelstamm { get; set; }

        /// <summary>
        /// GBKonto and GBKonto1 are two separate relationships to the same type. Nothing in these
        /// attributes says whether each one follows C_Konto or C_Abschlagskonto, so check the
        /// mapping before relying on either.
        /// </summary>
        public virtual GBKonto GBKonto { get; set; }

        public virtual GBKonto GBKonto1 { get; set; }
    }
}
