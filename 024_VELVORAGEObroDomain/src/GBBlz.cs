/*
 * Maps a GBBlz row with a required name of up to 27 characters, an optional BIC of up to 11
 * characters and a flag named veraltet.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBlz")]
    public class GBBlz
    {
        /// <summary>
        /// DatabaseGeneratedOption.None turns off the default identity behaviour, so the caller
        /// supplies the ID.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ID { get; set; }

        [Required]
        [StringLength(27)]
        public string Name { get; set; }

        [StringLength(11)]
        public string BIC { get; set; }

        public bool veraltet { get; set; }
    }
}
