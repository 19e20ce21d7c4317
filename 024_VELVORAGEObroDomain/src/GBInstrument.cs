/*
 * Maps a GBInstrument row with a required name and an inventory number, and exposes the
 * GBDienstreise and GBKraftfahrzeug rows related to it.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBInstrument")]
    public partial class GBInstrument
    {
        public GBInstrument()
        {
            this.GBDienstreise = new HashSet<GBDienstreise>();
            this.GBKraftfahrzeug = new HashSet<GBKraftfahrzeug>();
        }


        public int ID { get; set; }
        /// <summary>
        /// When Entity Framework validates on save, a Name that is null, empty, whitespace-only or
        /// longer than 50 characters is rejected.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public int Inventarnr { get; set; }
        public bool gesperrt { get; set; }

        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
        public virtual ICollection<GBKraftfahrzeug> GBKraftfahrzeug { get; set; }

    }
}
