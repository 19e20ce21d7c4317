/*
 * Maps a table of named settings: each row pairs a Name of up to 50 characters with a required
 * Wert of unlimited length, both as text.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{

    [Table("GBParameter")]
    public class GBParameter
    {
        //Anmerkung: bitte keine IDeleatable
        public int ID { get; set; }

        [StringLength(50)]
        [Required]
        public string Name { get; set; }

        [Required]
        public string Wert { get; set; }
    }
}
