/*
 * Maps GBSchnellStart rows: a caption, a search text, and the table name and ID they point at,
 * plus an optional firm column. TableName is the only key.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBSchnellStart")]
    public class GBSchnellStart
    {
        public GBSchnellStart()
        {
        }

        [StringLength(47)]
        public string Caption { get; set; }

        [StringLength(45)]
        public string SearchText { get; set; }

        /// <summary>
        /// Because the key is TableName alone, the context can track only one row per TableName
        /// value. Two rows with equal TableName and different TableId would collide.
        /// </summary>
        [Key]
        [StringLength(19)]
        public string TableName { get; set; }

        public int? TableId { get; set; }

        [Column("#Firma")]
        public int? C_Firma { get; set; }
    }
}
