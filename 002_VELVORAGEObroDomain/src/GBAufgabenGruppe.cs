/*
 * Maps a task group with a required name, a required sort order and an optional color, and holds
 * the tasks assigned to it; the constructor starts that collection empty so tasks can be added
 * before saving.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAufgabenGruppe")]
    public partial class GBAufgabenGruppe
    {
        public GBAufgabenGruppe()
        {
            this.GBAufgabe = new HashSet<GBAufgabe>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(100)]
        public string Name { get; set; }

        public int Sortierung { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBAufgabe> GBAufgabe { get; set; }
    }
}
