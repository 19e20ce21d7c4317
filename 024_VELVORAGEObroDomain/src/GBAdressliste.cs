/*
 * Entity Framework mapping of GBAdressliste, a named list of GBAdresse rows; GBAdresse holds a
 * matching collection, so the two relate many-to-many.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdressliste")]
    public partial class GBAdressliste
    {
        public GBAdressliste()
        {
            this.GBAdresse = new HashSet<GBAdresse>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(64)]
        public string Name { get; set; }

        public string Bemerkung { get; set; }

        /// <summary>
        /// Farbe is a nullable int with no range check in this class.
        /// </summary>
        public int? Farbe { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
    }
}
