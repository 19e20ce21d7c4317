/*
 * Maps the grouping level referenced by Nebenkostenart, with the same Kurzname, Name,
 * Positionsnr_Rechnung, Abrechnungsart and Farbe columns but no Preis or gesperrt; its constructor
 * starts the member collection empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBNebenkostengruppe")]
    public class GBNebenkostengruppe
    {
        public GBNebenkostengruppe()
        {
            this.GBNebenkostenart = new HashSet<GBNebenkostenart>();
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
        /// Required here, while the group reference on Nebenkostenart is optional.
        /// </summary>
        [Column("#Abrechnungsart")]
        public int C_Abrechnungsart { get; set; }

        public int? Farbe { get; set; }
        public virtual GBAbrechnungsart GBAbrechnungsart { get; set; }
        public virtual ICollection<GBNebenkostenart> GBNebenkostenart { get; set; }
    }
}
