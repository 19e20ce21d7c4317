/*
 * Maps one row that links an article to a label with an optional sort value; only the label has a
 * navigation, while the article is held as a bare, required int in C_Artikelstamm.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBArtikelstammArtikelLabel")]
    public partial class GBArtikelstammArtikelLabel
    {
        public int ID { get; set; }

        [Column("#ArtikelLabel")]
        public int? C_ArtikelLabel { get; set; }

        [Column("#Artikelstamm")]
        public int C_Artikelstamm { get; set; }

        public int? Sort { get; set; }

        public virtual GBArtikelLabel GBArtikelLabel { get; set; }
    }
}
