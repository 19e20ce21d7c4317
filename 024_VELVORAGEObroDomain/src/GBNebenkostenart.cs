/*
 * Maps the Nebenkostenart catalog for Entity Framework: Kurzname and Name, an optional
 * Positionsnr_Rechnung, a money Preis, a required Abrechnungsart and optional Nebenkostengruppe,
 * plus the Nebenkosten rows that use this type, started as an empty set.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBNebenkostenart")]
    public class GBNebenkostenart
    {
        public GBNebenkostenart()
        {
            this.GBNebenkosten = new HashSet<GBNebenkosten>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        [StringLength(12)]
        public string Positionsnr_Rechnung { get; set; }

        /// <summary>
        /// Preis is stored as money, so values beyond four decimal places are rounded.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Preis { get; set; }

        [Column("#Abrechnungsart")]
        public int C_Abrechnungsart { get; set; }

        [Column("#Nebenkostengruppe")]
        public int? C_Nebenkostengruppe { get; set; }

        public int? Farbe { get; set; }

        /// <summary>
        /// Non-nullable, so new entries default to false.
        /// </summary>
        public bool gesperrt { get; set; }

        public virtual GBAbrechnungsart GBAbrechnungsart { get; set; }
        public virtual ICollection<GBNebenkosten> GBNebenkosten { get; set; }
        public virtual GBNebenkostengruppe GBNebenkostengruppe { get; set; }
    }
}
