/*
 * Maps an expense type and the GBDienstreiseMitarbeiter rows that use it; the constructor starts
 * that collection empty so rows can be added before saving.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuslagenart")]
    public partial class GBAuslagenart
    {
        public GBAuslagenart()
        {
            this.GBDienstreiseMitarbeiter = new HashSet<GBDienstreiseMitarbeiter>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Required plus StringLength(1) means exactly one character: EF6 validation rejects both
        /// an empty string and "AB".
        /// </summary>
        [Required]
        [StringLength(1)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
    }
}
