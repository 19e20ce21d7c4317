/*
 * Maps one row of the GBArtikelstamm table to an object. The Table and Column attributes bind the
 * class and its C_-prefixed properties to database names such as "#Rechnungsmodul" or
 * "_Änderungsdatum", because '#' cannot appear in a C# identifier. The constructor gives every
 * collection navigation an empty HashSet, so related rows can be added to a new instance at once.
 * The single references GBErlöskonto and GBRechnungsmodul stay null until they are set or loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBArtikelstamm")]
    public class GBArtikelstamm
    {
       
        /// <summary>
        /// The class does not override Equals, so these HashSets compare by reference. The same
        /// object added twice is kept once, but two separate objects with equal values are both
        /// kept.
        /// </summary>
        public GBArtikelstamm()
        {
            this.GBRechnungsdatenArtikelstamm = new HashSet<GBRechnungsdatenArtikelstamm>();
            this.GBHonorartafel = new HashSet<GBHonorartafel>();
            this.GBArtikelstamm1 = new HashSet<GBArtikelstamm>();
            this.GBArtikelstamm2 = new HashSet<GBArtikelstamm>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// This is a non-nullable int, so every row must point to a Rechnungsmodul. On a new
        /// instance it holds the default 0, not an absent link.
        /// </summary>
        [Column( "#Rechnungsmodul" )]
        public int C_Rechnungsmodul { get; set; }
        [Required]
        [StringLength(20)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(80)]
        public string Name { get; set; }
        public string Format { get; set; }
        /// <summary>
        /// The money column type keeps four decimal places, so the database rounds any finer
        /// fraction of the price.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Einzelpreis { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Einkaufspreis { get; set; }
        [StringLength(10)]
        public string Einheit { get; set; }
        public Nullable<int> Umsatzsteuer { get; set; }
        public string Konfig { get; set; }
        [StringLength(20)]
        public string Paragraph { get; set; }
        public System.Guid GUID { get; set; }
        /// <summary>
        /// Unlike the int keys elsewhere in this set, this link is a nullable Guid. Null leaves the
        /// article without a GBErlöskonto.
        /// </summary>
        [Column( "#Erlöskonto" )]
        public Nullable<System.Guid> C_Erlöskonto { get; set; }
        public Nullable<int> Farbe { get; set; }
        /// <summary>
        /// smalldatetime stores only whole minutes and has a narrower range than DateTime. A value
        /// set here loses its seconds on save, and dates outside that range are rejected.
        /// </summary>
        [Column( "_Änderungsdatum", TypeName = "smalldatetime")]
        public Nullable<System.DateTime> C_Änderungsdatum { get; set; }
        [Column( "_Benutzeränderung" )]
        public Nullable<bool> C_Benutzeränderung { get; set; }
        public byte[] Icon { get; set; }
        public bool aktualisieren { get; set; }
    
        public virtual GBErlöskonto GBErlöskonto { get; set; }
        public virtual GBRechnungsmodul GBRechnungsmodul { get; set; }
        public virtual ICollection<GBRechnungsdatenArtikelstamm> GBRechnungsdatenArtikelstamm { get; set; }
        public virtual ICollection<GBHonorartafel> GBHonorartafel { get; set; }
        public virtual ICollection<GBArtikelstamm> GBArtikelstamm1 { get; set; }
        public virtual ICollection<GBArtikelstamm> GBArtikelstamm2 { get; set; }
    }
}
