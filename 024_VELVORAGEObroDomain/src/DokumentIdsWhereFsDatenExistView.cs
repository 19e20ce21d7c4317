/*
 * Maps the DokumentIdsWhereFsDatenExistView view to an entity of one int key column, whose value
 * EF never expects the database to generate.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("DokumentIdsWhereFsDatenExistView")]
    public partial class DokumentIdsWhereFsDatenExistView
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [Column("#Dokument")]
        public int C_Dokument { get; set; }
    }
}
