/*
 * Maps a named order list with an optional remark and color; its GBAuftrag collection and the
 * GBAuftragsliste collection on the order form a many-to-many link, so one order can sit on many
 * lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragsliste")]
    public partial class GBAuftragsliste
    {
        public GBAuftragsliste()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(64)]
        public string Name { get; set; }

        public string Bemerkung { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
    }
}
