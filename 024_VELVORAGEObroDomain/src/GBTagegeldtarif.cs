/*
 * Maps GBTagegeldtarif: a required 4-character name, a required formula string, an optional colour
 * value, and the GBMitarbeiter rows that use the tariff.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTagegeldtarif")]
    public class GBTagegeldtarif
    {
        public GBTagegeldtarif()
        {
            GBMitarbeiter = new HashSet<GBMitarbeiter>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(4)]
        public string Name { get; set; }

        /// <summary>
        /// Formel is stored only as text of at most 50 characters. Nothing in this class parses or
        /// evaluates it.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Formel { get; set; }

        public int? Farbe { get; set; }

        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }
    }
}
