/*
 * Maps GBSchreibschutz, whose whole row is its composite key of Tabelle, Spalte and Zeile. For
 * example, ("A", "B", 7) names exactly one entry, and the only thing such an entry records is that
 * it exists.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBSchreibschutz")]
    public class GBSchreibschutz
    {
        public GBSchreibschutz()
        {
        }

        [Key]
        [Column(Order = 0)]
        [StringLength(50)]
        public string Tabelle { get; set; }

        [Key]
        [Column(Order = 1)]
        [StringLength(50)]
        public string Spalte { get; set; }

        /// <summary>
        /// Zeile is not generated by the database, so the caller has to supply it as part of the
        /// key.
        /// </summary>
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Zeile { get; set; }
    }
}
