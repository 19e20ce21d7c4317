/*
 * Maps a named GBAuftragsliste row with an optional remark and a Farbe value. Its GBAuftrag
 * collection and GBAuftrag.GBAuftragsliste are both collections, and neither class holds a key for
 * the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragsliste")]
    public class GBAuftragsliste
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
        public Nullable<int> Farbe { get; set; }
    
        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
    }
}
