/*
 * Maps a lookup row with a required Kurzname of up to four characters and a name, referenced by
 * GBDienstreise rows. It has no Table attribute, unlike the other classes here, so its table name
 * comes from the default naming convention for the class.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    public class GBBegründung
    {
        public GBBegründung()
        {
            this.GBDienstreise = new HashSet<GBDienstreise>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
    
        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
    }
}
