/*
 * Maps GBTitel: a required name plus optional nobility and academic titles. It has two collections
 * of GBAdresse, both filled in the constructor.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTitel")]
    public class GBTitel
    {
        public GBTitel()
        {
            GBAdresse = new HashSet<GBAdresse>();
            GBAdresse1 = new HashSet<GBAdresse>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        [StringLength(50)]
        public string Adelstitel { get; set; }

        [StringLength(50)]
        public string akademischer_Titel { get; set; }

        /// <summary>
        /// GBAdresse and GBAdresse1 each mirror a different relationship from GBAdresse. Adding an
        /// address to the wrong one links it through the other column.
        /// </summary>
        public virtual ICollection<GBAdresse> GBAdresse { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse1 { get; set; }
    }
}
