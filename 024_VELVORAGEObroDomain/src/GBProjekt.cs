/*
 * Maps a project that groups Auftrag rows: an identity ID, a required Name of up to 128
 * characters, an ausblenden flag, and the Auftrag collection, started empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBProjekt")]
    public class GBProjekt
    {
        public GBProjekt()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(128)]
        public string Name { get; set; }

        public bool ausblenden { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
    }
}
