/*
 * Maps one GBGemarkungsBezirk row, the level below Land in the region chain, with an optional Land
 * key and a name of up to 100 characters. Its collections reach the Gemarkung, Kreis and Gemeinde
 * rows that reference it, and its address links.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsBezirk")]
    public class GBGemarkungsBezirk
    {
        public GBGemarkungsBezirk()
        {
            this.GBGemarkung = new HashSet<GBGemarkung>();
            this.GBGemarkungsKreis = new HashSet<GBGemarkungsKreis>();
            this.GBGemarkungsGemeinde = new HashSet<GBGemarkungsGemeinde>();
            this.GBGemarkungsBezirkAdresse = new HashSet<GBGemarkungsBezirkAdresse>();
        }
    
        public int ID { get; set; }

        /// <summary>
        /// Nullable, so a Bezirk can exist without a Land; the lower levels still store their own
        /// Land key separately.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsLand")]
        public Nullable<int> C_GemarkungsLand { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Name { get; set; }
    
        public virtual ICollection<GBGemarkung> GBGemarkung { get; set; }
        public virtual GBGemarkungsLand GBGemarkungsLand { get; set; }
        public virtual ICollection<GBGemarkungsKreis> GBGemarkungsKreis { get; set; }
        public virtual ICollection<GBGemarkungsGemeinde> GBGemarkungsGemeinde { get; set; }
        public virtual ICollection<GBGemarkungsBezirkAdresse> GBGemarkungsBezirkAdresse { get; set; }
    }
}
