/*
 * Link row that ties a Bezirk to an address under an address type, shaped the same way as the
 * Gemarkung, Kreis and Gemeinde address links.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsBezirkAdresse")]
    public class GBGemarkungsBezirkAdresse
    {
        /// <summary>
        /// Composite key of Bezirk, address and address type, in that order. All three values come
        /// from the caller, and a second row with the same three values is a duplicate key on
        /// insert.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsBezirk", Order=0)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_GemarkungsBezirk { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse", Order=1)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresse { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresstyp", Order=2)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresstyp { get; set; }
        /// <summary>
        /// Free text with no length limit set.
        /// </summary>
        public string Bemerkung { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresstyp GBAdresstyp { get; set; }
        public virtual GBGemarkungsBezirk GBGemarkungsBezirk { get; set; }
    }
}
