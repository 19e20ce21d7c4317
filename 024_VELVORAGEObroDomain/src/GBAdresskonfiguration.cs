/*
 * Entity Framework mapping of GBAdresskonfiguration: a required name and a block of configuration
 * text.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdresskonfiguration")]
    public partial class GBAdresskonfiguration
    {
        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// text is a legacy non-Unicode SQL Server type, so characters outside the column's code
        /// page may not survive a save.
        /// </summary>
        [Column(TypeName = "text")]
        public string Konfiguration { get; set; }
    }
}
