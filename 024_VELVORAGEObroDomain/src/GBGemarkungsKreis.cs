/*
 * Maps a Kreis in the region chain. It holds optional Land and Bezirk keys and a name, with
 * collections for the Gemarkung and Gemeinde rows below it and for its address links.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Has no Table attribute, unlike its sibling classes, so the table name follows the context's
    /// naming conventions instead of being fixed here.
    /// </summary>
    public class GBGemarkungsKreis
    {
        public GBGemarkungsKreis()
        {
            this.GBGemarkung = new HashSet<GBGemarkung>();
            this.GBGemarkungsGemeinde = new HashSet<GBGemarkungsGemeinde>();
            this.GBGemarkungsKreisAdresse = new HashSet<GBGemarkungsKreisAdresse>();
        }
    
        public int ID { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsLand")]
        public Nullable<int> C_GemarkungsLand { get; set; }

        /// <summary>
        /// Nullable like the Land key, so a Kreis can sit directly under a Land.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsBezirk")]
        public Nullable<int> C_GemarkungsBezirk { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Name { get; set; }
    
        public virtual ICollection<GBGemarkung> GBGemarkung { get; set; }
        public virtual GBGemarkungsBezirk GBGemarkungsBezirk { get; set; }
        public virtual ICollection<GBGemarkungsGemeinde> GBGemarkungsGemeinde { get; set; }
        public virtual GBGemarkungsLand GBGemarkungsLand { get; set; }
        public virtual ICollection<GBGemarkungsKreisAdresse> GBGemarkungsKreisAdresse { get; set; }
    }
}
