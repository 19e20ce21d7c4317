/*
 * Entity Framework mapping of GBAdresseUserdaten, keyed by an int that the application supplies
 * and that GBAdresse exposes as a single reference.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdresseUserdaten")]
    public partial class GBAdresseUserdaten
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("_#Adresse")]
        public int C__Adresse { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
    }
}
