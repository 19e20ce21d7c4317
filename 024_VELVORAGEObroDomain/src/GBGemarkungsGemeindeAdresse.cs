/*
 * Link row that ties a Gemeinde to an address under an address type, with an optional remark.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsGemeindeAdresse")]
    public class GBGemarkungsGemeindeAdresse
    {
        /// <summary>
        /// Gemeinde, address and address type together form the key, in this order. The database
        /// never generates these values, so each must be set before the row is added, and a
        /// repeated triple is rejected.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsGemeinde", Order=0)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_GemarkungsGemeinde { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse", Order=1)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresse { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresstyp", Order=2)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresstyp { get; set; }
        public string Bemerkung { get; set; }
    
        /// <summary>
        /// Because the three key columns are non-nullable ints, a link always names an address, a
        /// type and a Gemeinde.
        /// </summary>
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresstyp GBAdresstyp { get; set; }
        public virtual GBGemarkungsGemeinde GBGemarkungsGemeinde { get; set; }
    }
}
