/*
 * Entity Framework mapping of GBArtikelLabel, a name with a collection of related
 * GBArtikelstammArtikelLabel rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBArtikelLabel")]
    public partial class GBArtikelLabel
    {
        public GBArtikelLabel()
        {
            this.GBArtikelstammArtikelLabel = new HashSet<GBArtikelstammArtikelLabel>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Name is optional here, unlike the Required names in several other classes, and is capped
        /// at 80 characters.
        /// </summary>
        [StringLength(80)]
        public string Name { get; set; }

        public virtual ICollection<GBArtikelstammArtikelLabel> GBArtikelstammArtikelLabel { get; set; }
    }
}
