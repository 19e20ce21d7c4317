/*
 * Maps one row of GBGemarkungsLandAdresse, which joins a GBGemarkungsLand to a GBAdresse under a
 * GBAdresstyp and carries an optional remark.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsLandAdresse")]
    public partial class GBGemarkungsLandAdresse
    {
        /// <summary>
        /// The three ints form the key in column order 0, 1, 2, and the database generates none of
        /// them, so the caller must set all three. The same land and address can repeat only with a
        /// different Adresstyp.
        /// </summary>
        [Key]
        [Column("#GemarkungsLand", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_GemarkungsLand { get; set; }
        [Key]
        [Column("#Adresse", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Adresse { get; set; }
        [Key]
        [Column("#Adresstyp", Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Adresstyp { get; set; }
        public string Bemerkung { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresstyp GBAdresstyp { get; set; }
        public virtual GBGemarkungsLand GBGemarkungsLand { get; set; }
    }
}
