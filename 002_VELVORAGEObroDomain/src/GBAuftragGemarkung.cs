/*
 * Maps one row that ties an order to a Gemarkung, with optional links to an address and a
 * GBFlurstücksinfo. The rest are plain text and number fields such as Flur, Flurstück, Buchfläche
 * and a coordinate pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragGemarkung")]
    public partial class GBAuftragGemarkung
    {
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        [Column("#Gemarkung")]
        public int C_Gemarkung { get; set; }

        /// <summary>
        /// Flur and Flurstück are strings, so "007" and "7" count as different values and sort by
        /// character, not by number.
        /// </summary>
        [StringLength(16)]
        public string Flur { get; set; }

        [StringLength(64)]
        public string Flurstück { get; set; }

        [Column("#Adresse")]
        public int? C_Adresse { get; set; }

        /// <summary>
        /// ID is declared in the middle of the class yet is the key by EF's naming convention; the
        /// order of properties does not decide the key.
        /// </summary>
        public int ID { get; set; }

        [Column("#Flurstücksinfo")]
        public int? C_Flurstücksinfo { get; set; }

        public double? Buchfläche { get; set; }

        [StringLength(500)]
        public string Flurstückslage { get; set; }

        [StringLength(50)]
        public string Buchungsblattkennzeichen { get; set; }

        public double? Rechtswert { get; set; }

        public double? Hochwert { get; set; }

        [StringLength(500)]
        public string BaulastNr { get; set; }

        [StringLength(500)]
        public string Nutzungsart { get; set; }

        [StringLength(50)]
        public string Grundbuchblatt { get; set; }

        [StringLength(10)]
        public string Buchungsnr { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }

        public virtual GBFlurstücksinfo GBFlurstücksinfo { get; set; }

        public virtual GBGemarkung GBGemarkung { get; set; }
    }
}
