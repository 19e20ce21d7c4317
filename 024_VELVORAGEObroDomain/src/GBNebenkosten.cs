/*
 * Maps one Nebenkosten row for Entity Framework: a dated money amount with an optional Anzahl and
 * text, tied by foreign keys to an Auftrag, a Nebenkostenart and an Abrechnungsart, and optionally
 * to a Vorgang and a RechnungsdatenArtikelstamm entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBNebenkosten")]
    public class GBNebenkosten
    {
        public GBNebenkosten()
        {
            this.GBBuchung = new HashSet<GBBuchung>();
        }

        public int ID { get; set; }

        /// <summary>
        /// smalldatetime rounds to the minute and covers a narrower range than DateTime, so
        /// DateTime.MinValue fails on save.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime Datum { get; set; }

        public bool abgerechnet { get; set; }

        [Column("#Nebenkostenart")]
        public int C_Nebenkostenart { get; set; }

        [Column("#Abrechnungsart")]
        public int C_Abrechnungsart { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        public double? Anzahl { get; set; }

        [Column(TypeName = "money")]
        public decimal Betrag { get; set; }

        public string Text { get; set; }

        [Column("#Vorgang")]
        public int? C_Vorgang { get; set; }

        /// <summary>
        /// This column name starts with an underscore rather than '#'.
        /// </summary>
        [Column("_RechnungsdatenArtikelstamm")]
        public int? C_RechnungsdatenArtikelstamm { get; set; }

        public virtual GBAbrechnungsart GBAbrechnungsart { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual GBNebenkostenart GBNebenkostenart { get; set; }
        public virtual GBVorgang GBVorgang { get; set; }
        public virtual GBRechnungsdatenArtikelstamm GBRechnungsdatenArtikelstamm { get; set; }
    }
}
