/*
 * Maps a booking type with a required name, an optional colour number and the set of bookings that
 * use it, which starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBuchungsart")]
    public class GBBuchungsart
    {
        public GBBuchungsart()
        {
            this.GBBuchung = new HashSet<GBBuchung>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
    }
}
