/*
 * Entity Framework mapping of the GBAbrechnungsart table, with three collections of related
 * GBNebenkosten, GBNebenkostenart and GBNebenkostengruppe rows.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAbrechnungsart")]
    public partial class GBAbrechnungsart
    {
        public GBAbrechnungsart()
        {
            this.GBNebenkosten = new HashSet<GBNebenkosten>();
            this.GBNebenkostenart = new HashSet<GBNebenkostenart>();
            this.GBNebenkostengruppe = new HashSet<GBNebenkostengruppe>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Required makes the column NOT NULL, and validation fails on null or an empty string;
        /// longer than 20 characters also fails.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Name { get; set; }

        public virtual ICollection<GBNebenkosten> GBNebenkosten { get; set; }

        public virtual ICollection<GBNebenkostenart> GBNebenkostenart { get; set; }

        public virtual ICollection<GBNebenkostengruppe> GBNebenkostengruppe { get; set; }
    }
}
