/*
 * Link row that joins a Gemarkung to an address under a given address type, with an optional
 * remark.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungAdresse")]
    public class GBGemarkungAdresse
    {
        /// <summary>
        /// The three Key columns form one composite key, so an address can be linked to a Gemarkung
        /// once per type but never twice with the same type. Order fixes the key order that
        /// DbSet.Find expects, and DatabaseGeneratedOption.None means the caller supplies each
        /// value.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Gemarkung", Order=0)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Gemarkung { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse", Order=1)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresse { get; set; }

        [System.ComponentModel.DataAnnotations.Key]
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresstyp", Order=2)]
        [DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
        public int C_Adresstyp { get; set; }
        public string Bemerkung { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresstyp GBAdresstyp { get; set; }
        public virtual GBGemarkung GBGemarkung { get; set; }
    }
}
