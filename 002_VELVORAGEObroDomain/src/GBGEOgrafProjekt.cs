/*
 * Entity of the GBGEOgrafProjekt table: a project with an optional name of up to 100 characters,
 * an optional path of up to 500, and its GBGEOgrafHistorie rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGEOgrafProjekt")]
    public partial class GBGEOgrafProjekt
    {
        public GBGEOgrafProjekt()
        {
            // The empty set lets history rows be added to a new project without a null check.
            this.GBGEOgrafHistorie = new HashSet<GBGEOgrafHistorie>();
        }

        public int ID { get; set; }

        [StringLength(100)]
        public string Name { get; set; }

        [StringLength(500)]
        public string Pfad { get; set; }

        public virtual ICollection<GBGEOgrafHistorie> GBGEOgrafHistorie { get; set; }
    }
}
