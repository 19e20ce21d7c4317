/*
 * Maps one GBGemarkungsGemeinde row, the level just above Gemarkung. It stores optional keys for
 * Land, Bezirk and Kreis side by side, along with a name and an eight-character Schlüssel.
 * Gemarkung rows and address links that refer to it are reachable through its collections.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkungsGemeinde")]
    public class GBGemarkungsGemeinde
    {
        public GBGemarkungsGemeinde()
        {
            this.GBGemarkung = new HashSet<GBGemarkung>();
            this.GBGemarkungsGemeindeAdresse = new HashSet<GBGemarkungsGemeindeAdresse>();
        }
    
        public int ID { get; set; }

        /// <summary>
        /// All three parent keys are optional and independent, so a Gemeinde can hang directly
        /// under a Land with no Bezirk or Kreis set.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsLand")]
        public Nullable<int> C_GemarkungsLand { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsBezirk")]
        public Nullable<int> C_GemarkungsBezirk { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsKreis")]
        public Nullable<int> C_GemarkungsKreis { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(100)]
        public string Name { get; set; }
        /// <summary>
        /// Same length limit as Schlüssel on GBGemarkung.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(8)]
        public string Schlüssel { get; set; }
    
        public virtual ICollection<GBGemarkung> GBGemarkung { get; set; }
        public virtual GBGemarkungsBezirk GBGemarkungsBezirk { get; set; }
        public virtual ICollection<GBGemarkungsGemeindeAdresse> GBGemarkungsGemeindeAdresse { get; set; }
        public virtual GBGemarkungsLand GBGemarkungsLand { get; set; }
        public virtual GBGemarkungsKreis GBGemarkungsKreis { get; set; }
    }
}
