/*
 * Maps a GBArtikelstammArtikelLabel row that pairs an article record with an optional label and a
 * sort position. Only the label side has a navigation property; C_Artikelstamm stays a bare int
 * key.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBArtikelstammArtikelLabel")]
    public class GBArtikelstammArtikelLabel
    {
        public int ID { get; set; }
        [Column("#ArtikelLabel")]
        public Nullable<int> C_ArtikelLabel { get; set; }
        [Column("#Artikelstamm")]
        public int C_Artikelstamm { get; set; }
        public Nullable<int> Sort { get; set; }
    
        public virtual GBArtikelLabel GBArtikelLabel { get; set; }
    }
}
