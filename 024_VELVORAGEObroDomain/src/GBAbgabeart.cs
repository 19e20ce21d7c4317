/*
 * Entity Framework mapping of the GBAbgabeart table, with a collection of the GBAuftragsart rows
 * linked to each entry.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAbgabeart")]
    public partial class GBAbgabeart
    {
        public GBAbgabeart()
        {
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
        }

        public int ID { get; set; }

        public int Nummer { get; set; }

        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// Both Buchzeichennummer columns are plain NOT NULL ints; nothing in this class relates
        /// the two values or changes either one.
        /// </summary>
        public int nächste_Buchzeichennummer { get; set; }

        public int letzte_Buchzeichennummer { get; set; }

        [StringLength(4)]
        public string Kurzname { get; set; }

        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
    }
}
