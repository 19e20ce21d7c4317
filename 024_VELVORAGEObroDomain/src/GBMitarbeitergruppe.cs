/*
 * Maps the employee-group table for Entity Framework: a required Kurzname and Name, an optional
 * Farbe, and five collection navigations to rows that reference a group. The constructor starts
 * each collection empty so a new group can take items before saving.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBMitarbeitergruppe")]
    public class GBMitarbeitergruppe
    {
        public GBMitarbeitergruppe()
        {
            this.GBMitarbeiter = new HashSet<GBMitarbeiter>();
            this.GBSchätzung = new HashSet<GBSchätzung>();
            this.GBTagezeile = new HashSet<GBTagezeile>();
            this.GBMitarbeitergruppeStundensatz = new HashSet<GBMitarbeitergruppeStundensatz>();
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Kurzname is required and limited to 4 characters; Name allows 50.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public int? Farbe { get; set; }
        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }
        public virtual ICollection<GBSchätzung> GBSchätzung { get; set; }
        public virtual ICollection<GBTagezeile> GBTagezeile { get; set; }
        public virtual ICollection<GBMitarbeitergruppeStundensatz> GBMitarbeitergruppeStundensatz { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
    }
}
