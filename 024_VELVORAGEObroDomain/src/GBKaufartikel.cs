/*
 * Maps one GBKaufartikel line with nullable quantity, price, discount and text fields. Its key
 * joins a generated ID with Auftrag and RechnungsAnsatz.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBKaufartikel")]
    public partial class GBKaufartikel
    {
        #region Properties


        /// <summary>
        /// The database fills only ID. Auftrag and RechnungsAnsatz are also key parts and must be
        /// set by the caller before insert.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int ID { get; set; }
        [Key]
        [Column(Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int Auftrag { get; set; }
        [Key]
        [Column(Order = 2)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RechnungsAnsatz { get; set; }
        [StringLength(50)]
        public string RechPosition { get; set; }
        public int? artikelID { get; set; }
        public double? Anzahl { get; set; }
        /// <summary>
        /// money keeps four decimal places, so 12.345678m is stored as 12.3457.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Gesamtpreis { get; set; }
        public int? PostenTyp { get; set; }
        [Column(TypeName = "ntext")]
        public string RechnungsText { get; set; } 
        public double? Rabatt { get; set; }
        [Column(TypeName = "money")]
        public decimal? Materialanteil { get; set; }


        #endregion
    }
}
