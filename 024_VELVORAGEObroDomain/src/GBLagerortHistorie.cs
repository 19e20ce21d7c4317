/*
 * Maps a GBLagerortHistorie entry that pairs one required GBAuftrag with an optional GBLagerort,
 * GBBenutzer, date and remark. The ID declared last is still the key by naming convention.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLagerortHistorie")]
    public partial class GBLagerortHistorie
    {
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }
        [Column("#Lagerort")]
        public int? C_Lagerort { get; set; }
        [Column("#Benutzer")]
        public int? C_Benutzer { get; set; }
        /// <summary>
        /// When set, the value is stored as smalldatetime, so seconds are rounded to the nearest
        /// minute.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum { get; set; }
        public string Bemerkung { get; set; }
        public int ID { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBLagerort GBLagerort { get; set; }
    }
}
