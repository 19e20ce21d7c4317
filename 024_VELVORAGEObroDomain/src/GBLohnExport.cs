/*
 * Maps a GBLohnexport row keyed by C_Lohnart together with the Menge text, with an optional
 * employee, date and Buchen flag.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLohnexport")]
    public partial class GBLohnexport
    {
        [Column("#Mitarbeiter")]
        public int? C_Mitarbeiter { get; set; }
        [Key]
        [Column("#Lohnart", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Lohnart { get; set; }
        /// <summary>
        /// Menge is text yet part of the key, so it cannot be null. Values are compared as strings,
        /// so "8" and "8.0" count as different keys for the same Lohnart.
        /// </summary>
        [Key]
        [Column(Order = 1)]
        [StringLength(50)]
        public string Menge { get; set; }
        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum { get; set; }
        public bool? Buchen { get; set; }

        public virtual GBLohnart GBLohnart { get; set; }
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
    }
}
