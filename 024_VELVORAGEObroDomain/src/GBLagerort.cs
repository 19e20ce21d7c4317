/*
 * Maps a GBLagerort row that can point at another GBLagerort through a nullable column.
 * GBLagerort2 is that single referenced row and GBLagerort1 holds the rows pointing back at this
 * one. GBAuftrag and GBLagerortHistorie list further related rows.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLagerort")]
    public partial class GBLagerort
    {
        public GBLagerort()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
            this.GBLagerort1 = new HashSet<GBLagerort>();
            this.GBLagerortHistorie = new HashSet<GBLagerortHistorie>();
        }


        public int ID { get; set; }
        /// <summary>
        /// A null value lets a row exist without pointing at any other GBLagerort.
        /// </summary>
        [Column("#Lagerort#übergeordnet")]
        public int? C_Lagerort_übergeordnet { get; set; }
        [StringLength(20)]
        public string Name { get; set; }
        public string Beschreibung { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
        public virtual ICollection<GBLagerort> GBLagerort1 { get; set; }
        public virtual GBLagerort GBLagerort2 { get; set; }
        public virtual ICollection<GBLagerortHistorie> GBLagerortHistorie { get; set; }
    }
}
