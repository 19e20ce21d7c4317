/*
 * Maps the DokumentInfoIdsWhereFsDatenExistView view to an entity of one int key column; without
 * DatabaseGenerated(None), EF convention treats that key as store-generated.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("DokumentInfoIdsWhereFsDatenExistView")]
    public partial class DokumentInfoIdsWhereFsDatenExistView
    {
        [Key]
        [Column("#DokumentInfo")]
        public int C_DokumentInfo { get; set; }
    }
}
