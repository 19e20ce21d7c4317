/*
 * Maps a task status with a name, an optional sort order and color, and its tasks; having no Table
 * attribute, its table name comes from the context's naming conventions rather than being fixed
 * here.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    public partial class GBAufgabenStatus
    {
        public GBAufgabenStatus()
        {
            this.GBAufgabe = new HashSet<GBAufgabe>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(200)]
        public string Name { get; set; }

        public int? Sortierung { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBAufgabe> GBAufgabe { get; set; }
    }
}
