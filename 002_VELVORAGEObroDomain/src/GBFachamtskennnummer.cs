/*
 * Entity of the GBFachamtskennnummer table: an integer ID and a required Name of at most 200
 * characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBFachamtskennnummer")]
    public partial class GBFachamtskennnummer
    {
        public int ID { get; set; }

        [Required]
        [StringLength(200)]
        public string Name { get; set; }
    }
}
