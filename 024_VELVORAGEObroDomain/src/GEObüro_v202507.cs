/*
 * Maps a GBFlurstücksinfo row with a required Kurzname of at most four characters and a required
 * Name of at most 64. It collects the GBAuftragGemarkung rows that refer to it.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Has no Table attribute, so the table name follows the context's conventions.
    /// </summary>
    public class GBFlurstücksinfo
    {
        public GBFlurstücksinfo()
        {
            this.GBAuftragGemarkung = new HashSet<GBAuftragGemarkung>();
        }
    
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(4)]
        public string Kurzname { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(64)]
        public string Name { get; set; }
    
        public virtual ICollection<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }
    }
}
