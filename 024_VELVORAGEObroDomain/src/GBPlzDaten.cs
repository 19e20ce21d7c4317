/*
 * Maps a postal lookup table keyed by ORT_NAME and POSTLEITZAHL together, so only one row can
 * exist per pair; ORTSTEIL_NAME and STRASSE_NAME are outside the key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBPlzDaten")]
    public class GBPlzDaten
    {
        [StringLength(36)]
        [Column(Order = 0)]
        [Key]
        public string ORT_NAME { get; set; }

        [StringLength(43)]
        public string ORTSTEIL_NAME { get; set; }

        [StringLength(5)]
        [Column(Order = 1)]
        [Key]
        public string POSTLEITZAHL { get; set; }

        [StringLength(46)]
        public string STRASSE_NAME { get; set; }
    }
}
