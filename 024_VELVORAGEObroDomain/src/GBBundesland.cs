/*
 * Maps a GBBundesland row with a required LandKurzname, Kurzname and Name, plus the addresses that
 * refer to it.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBundesland")]
    public class GBBundesland
    {
        public GBBundesland()
        {
            this.GBAdresse = new HashSet<GBAdresse>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Both short codes are limited to four characters. Required rejects both null and, by
        /// default, empty strings during validation.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string LandKurzname { get; set; }

        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
    }
}
