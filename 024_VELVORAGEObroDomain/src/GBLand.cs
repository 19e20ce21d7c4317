/*
 * Maps a GBLand row with a required Kurzname of at most 4 characters, a required Name of at most
 * 50, an optional two-character SAPid, and the GBAdresse rows referring to it.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLand")]
    public partial class GBLand
    {
        public GBLand()
        {
            this.GBAdresse = new HashSet<GBAdresse>();
        }


        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        [StringLength(2)]
        public string SAPid { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
    }
}
