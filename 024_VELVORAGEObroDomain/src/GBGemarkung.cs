/*
 * Maps one row of GBGemarkung, the bottom of the region chain. It keeps optional keys to its Land,
 * Bezirk, Kreis and Gemeinde all at once, not only to its direct parent, and each key has its own
 * navigation. Address links and two other row types hang off it through its collections.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBGemarkung")]
    public class GBGemarkung
    {
        public GBGemarkung()
        {
            // Starts all three sets empty, so related rows can be added before the Gemarkung is
            // saved.
            this.GBAuftragGemarkung = new HashSet<GBAuftragGemarkung>();
            this.GBDienstreise = new HashSet<GBDienstreise>();
            this.GBGemarkungAdresse = new HashSet<GBGemarkungAdresse>();
        }
    
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(32)]
        public string Name { get; set; }

        /// <summary>
        /// money is a fixed-point SQL Server type with four decimal places, so an amount like
        /// 12.34567 is rounded to 12.3457.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "money")]
        public Nullable<decimal> Bodenrichtwert { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(8)]
        public string Schlüssel { get; set; }
        public Nullable<double> Entfernung { get; set; }
        public Nullable<double> Rechtswert { get; set; }
        public Nullable<double> Hochwert { get; set; }

        /// <summary>
        /// The four region keys are nullable and set independently; nothing in this class checks
        /// that the chosen Kreis belongs to the chosen Land, so callers keep them consistent.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsLand")]
        public Nullable<int> C_GemarkungsLand { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsBezirk")]
        public Nullable<int> C_GemarkungsBezirk { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsKreis")]
        public Nullable<int> C_GemarkungsKreis { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#GemarkungsGemeinde")]
        public Nullable<int> C_GemarkungsGemeinde { get; set; }
    
        public virtual ICollection<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }
        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
        public virtual GBGemarkungsLand GBGemarkungsLand { get; set; }
        public virtual GBGemarkungsBezirk GBGemarkungsBezirk { get; set; }
        public virtual GBGemarkungsKreis GBGemarkungsKreis { get; set; }
        public virtual GBGemarkungsGemeinde GBGemarkungsGemeinde { get; set; }
        public virtual ICollection<GBGemarkungAdresse> GBGemarkungAdresse { get; set; }
    }
}
