/*
 * Maps the top level of the region chain: a Land with a name of up to 100 characters, collections
 * for every lower level that stores its key, and its address links.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsLand")]
    public class GBGemarkungsLand
    {
        public GBGemarkungsLand()
        {
            // All five sets start empty, so related rows can be attached to a Land before it is
            // saved.
            this.GBGemarkung = new HashSet<GBGemarkung>();
            this.GBGemarkungsBezirk = new HashSet<GBGemarkungsBezirk>();
            this.GBGemarkungsGemeinde = new HashSet<GBGemarkungsGemeinde>();
            this.GBGemarkungsKreis = new HashSet<GBGemarkungsKreis>();
            this.GBGemarkungsLandAdresse = new HashSet<GBGemarkungsLandAdresse>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// Optional; nothing here requires a Land to have a name.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Name { get; set; }
    
        public virtual ICollection<GBGemarkung> GBGemarkung { get; set; }
        public virtual ICollection<GBGemarkungsBezirk> GBGemarkungsBezirk { get; set; }
        public virtual ICollection<GBGemarkungsGemeinde> GBGemarkungsGemeinde { get; set; }
        public virtual ICollection<GBGemarkungsKreis> GBGemarkungsKreis { get; set; }
        public virtual ICollection<GBGemarkungsLandAdresse> GBGemarkungsLandAdresse { get; set; }
    }
}
