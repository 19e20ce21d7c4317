/*
 * Maps one row of the GBArtikelstamm table for Entity Framework 6. Scalar properties become
 * columns, and the Column attribute renames a property wherever its column name holds characters
 * such as '#' that a C# identifier cannot. The virtual properties expose linked entities, and the
 * constructor gives every collection navigation an empty HashSet so a new instance can take
 * children before EF loads or saves anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBArtikelstamm")]
    public partial class GBArtikelstamm
    {
        /// <summary>
        /// All four collections start empty, so Add on a fresh, unsaved article works instead of
        /// throwing on a null collection.
        /// </summary>
        public GBArtikelstamm()
        {
            this.GBRechnungsdatenArtikelstamm = new HashSet<GBRechnungsdatenArtikelstamm>();
            this.GBHonorartafel = new HashSet<GBHonorartafel>();
            GBArtikelstamm1 = new HashSet<GBArtikelstamm>();
            GBArtikelstamm2 = new HashSet<GBArtikelstamm>();
        }

        public int ID { get; set; }

        [Column("#Rechnungsmodul")]
        public int C_Rechnungsmodul { get; set; }

        [Required]
        [StringLength(20)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(80)]
        public string Name { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// Non-nullable decimal, so a new instance carries 0 here until it is set, and that 0 is
        /// what gets saved.
        /// </summary>
        public decimal Einzelpreis { get; set; }

        public decimal? Einkaufspreis { get; set; }

        [StringLength(10)]
        public string Einheit { get; set; }

        public int? Umsatzsteuer { get; set; }

        public string Konfig { get; set; }

        [StringLength(20)]
        public string Paragraph { get; set; }

        public Guid GUID { get; set; }

        [Column("#Erlöskonto")]
        public Guid? C_Erlöskonto { get; set; }

        public int? Farbe { get; set; }

        /// <summary>
        /// smalldatetime keeps whole minutes only, so SQL Server rounds the seconds on save: a
        /// value of 10:15:40 is stored as 10:16.
        /// </summary>
        [Column("_Änderungsdatum", TypeName = "smalldatetime")]
        public DateTime? C_Änderungsdatum { get; set; }

        [Column("_Benutzeränderung")]
        public bool? C_Benutzeränderung { get; set; }

        public byte[] Icon { get; set; }

        public bool aktualisieren { get; set; }

        [Column("#UnitCode#ERechnungsEinheit")]
        public int? C_UnitCode_ERechnungsEinheit { get; set; }

        public virtual GBErlöskonto GBErlöskonto { get; set; }

        public virtual GBRechnungsmodul GBRechnungsmodul { get; set; }

        public virtual ICollection<GBRechnungsdatenArtikelstamm> GBRechnungsdatenArtikelstamm { get; set; }

        public virtual ICollection<GBHonorartafel> GBHonorartafel { get; set; }

        /// <summary>
        /// GBArtikelstamm1 and GBArtikelstamm2 both hold articles of this same type, so code that
        /// walks them can reach an article it has already visited and needs a cycle guard.
        /// </summary>
        public virtual ICollection<GBArtikelstamm> GBArtikelstamm1 { get; set; }

        public virtual ICollection<GBArtikelstamm> GBArtikelstamm2 { get; set; }
    }
}
