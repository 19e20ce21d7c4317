/*
 * Maps one row of table GBGEOgrafHistorie through Entity Framework attributes, tied to one
 * GBGEOgrafProjekt and to a set of GBVorgang rows.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGEOgrafHistorie")]
    public partial class GBGEOgrafHistorie
    {
        public GBGEOgrafHistorie()
        {
            // Starting with an empty set lets code add GBVorgang items to a new instance without a
            // null check.
            this.GBVorgang = new HashSet<GBVorgang>();
        }


        public int ID { get; set; }
        [StringLength(20)]
        public string Name { get; set; }
        [Column("#GEOgrafProjekt")]
        public int C_GEOgrafProjekt { get; set; }
        /// <summary>
        /// smalldatetime keeps whole minutes only, so 10:15:29 is stored as 10:15 and 10:15:30 as
        /// 10:16.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime Datum { get; set; }
        [StringLength(100)]
        [Required]
        public string Benutzer { get; set; }

        public virtual GBGEOgrafProjekt GBGEOgrafProjekt { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang { get; set; }

    }
}
