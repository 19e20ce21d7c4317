using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Fee table of an article; the table itself is kept as XML in the Daten column, which the
    /// program reads through its own repository.
    /// </summary>
    [Table("GBHonorartafel")]
    public partial class GBHonorartafel
    {
        public int ID { get; set; }

        public string Name { get; set; }

        [Column("#Artikelstamm")]
        public int C_Artikelstamm { get; set; }

        public bool Benutzerdefiniert { get; set; }

        public virtual GBArtikelstamm GBArtikelstamm { get; set; }
    }
}
