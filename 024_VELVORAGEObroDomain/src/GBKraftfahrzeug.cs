/*
 * Maps a GBKraftfahrzeug row with a required name, flags and sort order. It links to one GBFirma,
 * an optional GBInstrument and an optional GBMitarbeiter, and lists the GBDienstreise rows tied to
 * it.
 */
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBKraftfahrzeug")]
    public partial class GBKraftfahrzeug
    {
        public GBKraftfahrzeug()
        {
            this.GBDienstreise = new HashSet<GBDienstreise>();
        }


        public int ID { get; set; }
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
        public bool Begründung_nötig { get; set; }
        /// <summary>
        /// As a nullable bool, privat has three states: true, false and unset.
        /// </summary>
        public bool? privat { get; set; }
        /// <summary>
        /// A '#' cannot appear in a C# identifier. [Column] therefore keeps the real name
        /// #Mitarbeiter#Fahrer, while the property puts C_ and _ in place of each '#'.
        /// </summary>
        [Column("#Mitarbeiter#Fahrer")]
        public int? C_Mitarbeiter_Fahrer { get; set; }
        [Column("#Instrument")]
        public int? C_Instrument { get; set; }
        public bool zugelassen { get; set; }
        [Column("#Firma")]
        public int C_Firma { get; set; }
        public bool gesperrt { get; set; }
        public int? Sortierung { get; set; }
        [Column("#Fahrzeugart")]
        public int C_Fahrzeugart { get; set; }
        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual GBInstrument GBInstrument { get; set; }
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
    }
}
