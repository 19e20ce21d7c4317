/*
 * Entity of the GBLohnart table: a wage type with a required name of at most 50 characters and its
 * GBLohnexport rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLohnart")]
    public partial class GBLohnart
    {
        public GBLohnart()
        {
            // Gives a new wage type a usable collection before it is saved.
            this.GBLohnexport = new HashSet<GBLohnexport>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GBLohnexport> GBLohnexport { get; set; }
    }
}
