/*
 * Maps a trip row that ties together a GBGemarkung, a GBReiseart and a GBKraftfahrzeug, optionally
 * a GBInstrument, GBBegründung and GBAuftrag, and owns GBDienstreiseMitarbeiter rows. Each '#'
 * column holds a key value next to its matching navigation. The non-nullable ones (C_Gemarkung,
 * C_Reiseart, C_Kraftfahrzeug) always store a value, so a new object holds 0 until they are set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDienstreise")]
    public class GBDienstreise
    {
        public GBDienstreise()
        {
            this.GBDienstreiseMitarbeiter = new HashSet<GBDienstreiseMitarbeiter>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Stored as smalldatetime, so seconds are rounded to the nearest minute.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public System.DateTime Datum { get; set; }

        [Column("#Gemarkung")]
        public int C_Gemarkung { get; set; }

        /// <summary>
        /// Beginn and Ende are floats, not date values. Ende is nullable, so a trip may lack it,
        /// but Beginn always has a value.
        /// </summary>
        public float Beginn { get; set; }

        public float? Ende { get; set; }

        [Column("#Instrument")]
        public int? C_Instrument { get; set; }

        [Column("#Reiseart")]
        public int C_Reiseart { get; set; }

        [Column("#Kraftfahrzeug")]
        public int C_Kraftfahrzeug { get; set; }

        [Column("#Begründung")]
        public int? C_Begründung { get; set; }

        [Column("#Auftrag")]
        public int? C_Auftrag { get; set; }

        /// <summary>
        /// Both kilometre counts are nullable, so an unset count stays distinct from 0.
        /// </summary>
        public int? km_privat { get; set; }

        public bool Gepäck { get; set; }

        [StringLength(1024)]
        public string Bemerkung { get; set; }

        /// <summary>
        /// Version is a plain int with no ConcurrencyCheck or Timestamp attribute.
        /// </summary>
        public int Version { get; set; }

        public bool erhebliches_dienstliches_Interesse { get; set; }

        public int? km_unbefestigte_Straßen { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual GBBegründung GBBegründung { get; set; }
        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
        public virtual GBGemarkung GBGemarkung { get; set; }
        public virtual GBInstrument GBInstrument { get; set; }
        public virtual GBKraftfahrzeug GBKraftfahrzeug { get; set; }
        public virtual GBReiseart GBReiseart { get; set; }
    }
}
