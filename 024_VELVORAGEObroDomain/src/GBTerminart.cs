/*
 * Maps GBTerminart, the types that appointments use. It has names, a colour, flags, a required
 * type column, optional links to a GBTätigkeitsart and a display status, and the GBTermin rows of
 * this type.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTerminart")]
    public class GBTerminart
    {
        public GBTerminart()
        {
            GBTermin = new HashSet<GBTermin>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Kurzname is optional, unlike Name. Null or empty passes validation, but five or more
        /// characters fail it.
        /// </summary>
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public int? Farbe { get; set; }

        public bool Privat { get; set; }

        public bool gesperrt { get; set; }

        /// <summary>
        /// C_Terminarttyp is non-nullable, so 0 is written when it is left unset. This class has no
        /// navigation for it.
        /// </summary>
        [Column("#Terminarttyp")]
        public int C_Terminarttyp { get; set; }

        public bool Versteckt { get; set; }

        public bool Kein_Konflikt { get; set; }

        [Column("#Tätigkeitsart")]
        public int? C_Tätigkeitsart { get; set; }

        /// <summary>
        /// The '#' separators in the column name become underscores in the property name.
        /// </summary>
        [Column("#AppointmentStatus#Anzeigen_als")]
        public int? C_AppointmentStatus_Anzeigen_als { get; set; }

        public virtual GBTätigkeitsart GBTätigkeitsart { get; set; }

        public virtual ICollection<GBTermin> GBTermin { get; set; }
    }
}
