/*
 * Maps a lookup row with a required one-character Kurzname and a required name of up to 50
 * characters. The constructor starts its collection of referencing GBDienstreiseMitarbeiter rows
 * empty, so rows can be added without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuslagenart")]
    public class GBAuslagenart
    {
        public GBAuslagenart()
        {
            this.GBDienstreiseMitarbeiter = new HashSet<GBDienstreiseMitarbeiter>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(1)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
    
        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
    }
}
