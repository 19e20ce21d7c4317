/*
 * Maps the GBNamenszusatz lookup table: an identity ID and a required Name of at most 50
 * characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBNamenszusatz")]
    public class GBNamenszusatz
    {
        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }
    }
}
