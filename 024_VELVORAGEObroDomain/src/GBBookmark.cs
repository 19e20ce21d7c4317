/*
 * Maps a bookmark that names a table, an optional row ID in that table, an optional priority and
 * an optional owning user.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBookmark")]
    public class GBBookmark
    {
        public int ID { get; set; }

        [Required]
        [StringLength(400)]
        public string Name { get; set; }

        [Required]
        [StringLength(400)]
        public string TableName { get; set; }

        /// <summary>
        /// No navigation property goes with TableId, so nothing in this class checks that the ID
        /// exists in the table given by TableName.
        /// </summary>
        public int? TableId { get; set; }

        public int? Priorität { get; set; }

        [Column("#Benutzer")]
        public int? C_Benutzer { get; set; }

        public virtual GBBenutzer GBBenutzer { get; set; }
    }
}
