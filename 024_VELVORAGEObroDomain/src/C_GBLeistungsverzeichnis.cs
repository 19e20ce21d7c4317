/*
 * Entity Framework mapping of the _GBLeistungsverzeichnis table, with a collection of its related
 * C_GBArtikel rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("_GBLeistungsverzeichnis")]
    public partial class C_GBLeistungsverzeichnis
    {
        public C_GBLeistungsverzeichnis()
        {
            this.C_GBArtikel = new HashSet<C_GBArtikel>();
        }

        public int ID { get; set; }

        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// A non-nullable bool maps to a NOT NULL column, and a new instance starts as false.
        /// </summary>
        public bool Euro { get; set; }

        public virtual ICollection<C_GBArtikel> C_GBArtikel { get; set; }
    }
}
