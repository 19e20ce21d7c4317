/*
 * Maps a GBLinkGemarkungAdresse row that joins a Gemarkung, an Adresse and an Adresstyp by their
 * numbers, with an optional remark and no navigation properties.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLinkGemarkungAdresse")]
    public partial class GBLinkGemarkungAdresse
    {
        /// <summary>
        /// The caller supplies all three key parts, so a Gemarkung and Adresse pair can repeat only
        /// with a different Adresstyp.
        /// </summary>
        [Key]
        [Column("#Gemarkung", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Gemarkung { get; set; }
        [Key]
        [Column("#Adresse", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Adresse { get; set; }
        [Key]
        [Column("#Adresstyp", Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Adresstyp { get; set; }
        public string Bemerkung { get; set; }
    }
}
