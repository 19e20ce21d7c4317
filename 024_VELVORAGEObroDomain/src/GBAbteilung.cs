/*
 * Entity Framework mapping of the GBAbteilung table, with collections of the related GBAuftragsart
 * and GBMitarbeiter rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAbteilung")]
    public partial class GBAbteilung
    {
        public GBAbteilung()
        {
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
            this.GBMitarbeiter = new HashSet<GBMitarbeiter>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Validation rejects a null or empty Name, as well as one longer than 50 characters.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }

        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }
    }
}
