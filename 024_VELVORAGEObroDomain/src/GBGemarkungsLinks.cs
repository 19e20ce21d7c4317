/*
 * Maps a row keyed by the Gemarkung number alone, with optional Land, Bezirk, Kreis and Gemeinde
 * numbers beside it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    public partial class GBGemarkungsLinks
    {
        [Column("#GemarkungsLand")]
        public int? C_GemarkungsLand { get; set; }
        [Column("#GemarkungsBezirk")]
        public int? C_GemarkungsBezirk { get; set; }
        [Column("#GemarkungsKreis")]
        public int? C_GemarkungsKreis { get; set; }
        [Column("#GemarkungsGemeinde")]
        public int? C_GemarkungsGemeinde { get; set; }
        /// <summary>
        /// The database does not generate this key, so the caller must set it before insert.
        /// </summary>
        [Key]
        [Column("#Gemarkung")]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Gemarkung { get; set; }
    }
}
