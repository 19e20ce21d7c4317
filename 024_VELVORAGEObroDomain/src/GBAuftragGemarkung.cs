/*
 * Maps a GBAuftragGemarkung row that ties an order to a Gemarkung together with parcel and
 * land-register values. The order and Gemarkung keys are required ints, while the address and
 * Flurstücksinfo keys are nullable and may be absent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragGemarkung")]
    public class GBAuftragGemarkung
    {
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }
        [Column("#Gemarkung")]
        public int C_Gemarkung { get; set; }
        /// <summary>
        /// Flur and Flurstück are stored as text, not numbers. Leading zeros and separators are
        /// kept, and values sort as text, so "10" comes before "9".
        /// </summary>
        [StringLength(16)]
        public string Flur { get; set; }
        [StringLength(64)]
        public string Flurstück { get; set; }
        [Column("#Adresse")]
        public Nullable<int> C_Adresse { get; set; }
        public int ID { get; set; }
        [Column("#Flurstücksinfo")]
        public Nullable<int> C_Flurstücksinfo { get; set; }
        /// <summary>
        /// Buchfläche, Rechtswert and Hochwert are nullable doubles. Null means unset, and stored
        /// values follow binary floating-point rounding rather than exact decimals.
        /// </summary>
        public Nullable<double> Buchfläche { get; set; }
        [StringLength(500)]
        public string Flurstückslage { get; set; }
        [StringLength(50)]
        public string Buchungsblattkennzeichen { get; set; }
        public Nullable<double> Rechtswert { get; set; }
        public Nullable<double> Hochwert { get; set; }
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
