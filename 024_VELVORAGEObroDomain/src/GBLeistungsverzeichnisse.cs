/*
 * Maps a GBLeistungsverzeichnisse row keyed by lvID together with the bool bEuro, so one lvID can
 * occur at most twice, once for each bEuro value.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLeistungsverzeichnisse")]
    public partial class GBLeistungsverzeichnisse
    {
        [Key]
        [Column(Order = 0)]
        public int lvID { get; set; }
        [StringLength(50)]
        public string lvName { get; set; }
        [Key]
        [Column(Order = 1)]
        public bool bEuro { get; set; }
    }
}
