/*
 * Maps one GBRechnung row for Entity Framework, linked by foreign keys to an Auftrag, Vorgang and
 * Firma, and optionally to Rechnungsdaten and a Kostenstelle. Two self-relations exist, each
 * represented by a collection and a single reference among GBRechnung1, GBRechnung11, GBRechnung2
 * and GBRechnung3. The constructor starts all three collections empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBRechnung")]
    public class GBRechnung
    {
        public GBRechnung()
        {
            this.GBBuchung = new HashSet<GBBuchung>();
            this.GBRechnung1 = new HashSet<GBRechnung>();
            this.GBRechnung11 = new HashSet<GBRechnung>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Nummer is a long, while RechnungJsonModel.Nummer is an int, so an explicit cast is
        /// needed and values above int.MaxValue would not fit.
        /// </summary>
        public long Nummer { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        [Column("#Vorgang")]
        public int C_Vorgang { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime Datum { get; set; }

        /// <summary>
        /// A bool here, but a string in RechnungJsonModel.
        /// </summary>
        public bool öffentlich_rechtlich { get; set; }

        [Column("#Rechnung#angerechnet_in")]
        public int? C_Rechnung_angerechnet_in { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? koDatum { get; set; }

        [StringLength(4)]
        public string koLand { get; set; }

        [StringLength(16)]
        public string Buchungszeichen { get; set; }

        public int? Rechnungsansatz { get; set; }

        public bool UstAlt { get; set; }

        [Column("#Rechnungsdaten")]
        public int? C_Rechnungsdaten { get; set; }

        [Column("#Kostenstelle")]
        public int? C_Kostenstelle { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        /// <summary>
        /// Required text column named _Nummer, up to 30 characters, kept beside the numeric Nummer.
        /// </summary>
        [Column("_Nummer")]
        [Required]
        [StringLength(30)]
        public string C_Nummer { get; set; }

        [Column("#Rechnung#storniert")]
        public int? C_Rechnung_storniert { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Leistungsdatum { get; set; }

        /// <summary>
        /// Computed by the database: Entity Framework never writes it and reads the value back
        /// after insert and update.
        /// </summary>
        [StringLength(20)]
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public string Name { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual GBKostenstelle GBKostenstelle { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung1 { get; set; }
        public virtual GBRechnung GBRechnung2 { get; set; }
        public virtual GBRechnungsdaten GBRechnungsdaten { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung11 { get; set; }
        public virtual GBRechnung GBRechnung3 { get; set; }
        public virtual GBVorgang GBVorgang { get; set; }
    }
}
