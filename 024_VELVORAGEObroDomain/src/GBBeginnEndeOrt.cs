/*
 * Maps a lookup row with a required one-character Kurzname and a name of up to 50 characters.
 * GBDienstreiseMitarbeiter rows reference it, and the constructor starts both collections empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBeginnEndeOrt")]
    public class GBBeginnEndeOrt
    {
        public GBBeginnEndeOrt()
        {
            this.GBDienstreiseMitarbeiter = new HashSet<GBDienstreiseMitarbeiter>();
            // There are two collections of the same type because GBDienstreiseMitarbeiter is
            // related to this table twice. Neither collection name fixes which relation it
            // follows.
            this.GBDienstreiseMitarbeiter1 = new HashSet<GBDienstreiseMitarbeiter>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(1)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
    
        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter1 { get; set; }
    }
}
