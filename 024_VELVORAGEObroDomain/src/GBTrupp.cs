/*
 * Maps GBTrupp: a required name of up to 15 characters, an optional colour, the GBTermin rows
 * assigned to it, and its membership rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTrupp")]
    public class GBTrupp
    {
        public GBTrupp()
        {
            GBTermin = new HashSet<GBTermin>();
            GBTruppMitarbeiter = new HashSet<GBTruppMitarbeiter>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(15)]
        public string Name { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBTermin> GBTermin { get; set; }

        /// <summary>
        /// Members are reached through the GBTruppMitarbeiter join rows, not through a direct
        /// collection of GBMitarbeiter.
        /// </summary>
        public virtual ICollection<GBTruppMitarbeiter> GBTruppMitarbeiter { get; set; }
    }
}
