/*
 * Maps an entity with a short and a long name, several flag columns and an optional link to
 * GBVorgangsart. It also holds collections of the GBTagezeile, GBTerminart and GBAuftragsart rows
 * that reference it.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class GBTätigkeitsart
    {
        /// <summary>
        /// Starts the three collections as empty HashSets, so related rows can be added to a newly
        /// created instance without null checks.
        /// </summary>
        public GBTätigkeitsart()
        {
            this.GBTagezeile = new HashSet<GBTagezeile>();
            this.GBTerminart = new HashSet<GBTerminart>();
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public bool auftragsbezogen { get; set; }
        public bool aussen { get; set; }
        public bool SperreIgnorieren { get; set; }
        public bool besonders { get; set; }
        /// <summary>
        /// The Column attribute binds this property to the column named #Vorgangsart, a name no C#
        /// property can have. Because the type is nullable, the link is optional.
        /// </summary>
        [Column("#Vorgangsart")]
        public Nullable<int> C_Vorgangsart { get; set; }
        public Nullable<int> Farbe { get; set; }
        public bool gesperrt { get; set; }
        public bool geschützt { get; set; }
        public bool Trupp { get; set; }
    
        public virtual ICollection<GBTagezeile> GBTagezeile { get; set; }
        public virtual GBVorgangsart GBVorgangsart { get; set; }
        public virtual ICollection<GBTerminart> GBTerminart { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
    }
}
