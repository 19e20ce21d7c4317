/*
 * Maps a computer row with a required name of up to 64 characters, an optional TapiAddress and the
 * linked print types.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBComputer")]
    public class GBComputer
    {
        public GBComputer()
        {
            this.GBDruckart = new HashSet<GBDruckart>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(64)]
        public string Name { get; set; }

        /// <summary>
        /// This allows 128 characters, while the property of the same name on GBBenutzer allows
        /// only 50.
        /// </summary>
        [StringLength(128)]
        public string TapiAddress { get; set; }

        public virtual ICollection<GBDruckart> GBDruckart { get; set; }
    }
}
