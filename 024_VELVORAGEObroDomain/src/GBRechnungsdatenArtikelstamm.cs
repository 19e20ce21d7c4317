/*
 * Maps one row of the GBRechnungsdatenArtikelstamm table for Entity Framework. Scalar properties
 * hold its columns. The virtual navigations let the context load the linked GBArtikelstamm and
 * GBRechnungsdaten rows, and the GBNebenkosten and GBTagezeile rows that point back here.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBRechnungsdatenArtikelstamm")]
    public class GBRechnungsdatenArtikelstamm
    {
        /// <summary>
        /// Both collections are filled here so that children can be added to a new instance before
        /// it is saved, without a null check.
        /// </summary>
        public GBRechnungsdatenArtikelstamm()
        {
            GBNebenkosten = new HashSet<GBNebenkosten>();
            GBTagezeile = new HashSet<GBTagezeile>();
        }

        public int ID { get; set; }

        /// <summary>
        /// A C# identifier cannot start with '#', so this attribute maps the column onto
        /// C_Rechnungsdaten. Because the property is a non-nullable int, a value is always written,
        /// and 0 is written when it is left unset.
        /// </summary>
        [Column("#Rechnungsdaten")]
        public int C_Rechnungsdaten { get; set; }

        public int Sortierung { get; set; }

        public int Ebene { get; set; }

        public int? Posnr { get; set; }

        [Column("#Artikelstamm")]
        public int? C_Artikelstamm { get; set; }

        public double? Anzahl { get; set; }

        /// <summary>
        /// The money column type keeps four decimal places, so a decimal with more digits loses the
        /// extra ones when it is saved.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Einzelpreis { get; set; }

        [Column(TypeName = "money")]
        public decimal? Einkaufspreis { get; set; }

        public int? Postentyp { get; set; }

        public string Format { get; set; }

        public string Text { get; set; }

        public bool? Rabatt { get; set; }

        /// <summary>
        /// TypeName xml stores the string in an XML-typed column, so the database only accepts
        /// content that is well-formed XML.
        /// </summary>
        [Column(TypeName = "xml")]
        public string XmlDaten { get; set; }

        [StringLength(80)]
        public string Name { get; set; }

        [StringLength(20)]
        public string Paragraph { get; set; }

        public virtual GBArtikelstamm GBArtikelstamm { get; set; }

        public virtual ICollection<GBNebenkosten> GBNebenkosten { get; set; }

        public virtual GBRechnungsdaten GBRechnungsdaten { get; set; }

        public virtual ICollection<GBTagezeile> GBTagezeile { get; set; }
    }
}
