/*
 * Maps GBStatistikKurzname: an 8-character required short name keyed by the pair of Tabelle and
 * ID.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBStatistikKurzname")]
    public class GBStatistikKurzname
    {
        public GBStatistikKurzname()
        {
        }

        [Key]
        [Column(Order = 0)]
        [StringLength(50)]
        public string Tabelle { get; set; }

        /// <summary>
        /// Here ID is part of the composite key and is not generated by the database. The same ID
        /// may appear under different Tabelle values, as in ("X", 1) and ("Y", 1).
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ID { get; set; }

        [Required]
        [StringLength(8)]
        public string StatistikKurzname { get; set; }
    }
}
