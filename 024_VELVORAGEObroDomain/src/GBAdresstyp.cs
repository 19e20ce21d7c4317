/*
 * Entity Framework mapping of GBAdresstyp, with collections of the GBAuftragAdresse rows and of
 * the five Gemarkung address tables related to each entry.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdresstyp")]
    public partial class GBAdresstyp
    {
        public GBAdresstyp()
        {
            // All six collections start empty, so a new type can be linked before it is saved.
            this.GBAuftragAdresse = new HashSet<GBAuftragAdresse>();
            this.GBGemarkungsGemeindeAdresse = new HashSet<GBGemarkungsGemeindeAdresse>();
            this.GBGemarkungsLandAdresse = new HashSet<GBGemarkungsLandAdresse>();
            this.GBGemarkungsBezirkAdresse = new HashSet<GBGemarkungsBezirkAdresse>();
            this.GBGemarkungAdresse = new HashSet<GBGemarkungAdresse>();
            this.GBGemarkungsKreisAdresse = new HashSet<GBGemarkungsKreisAdresse>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Kurzname is Required and holds at most two characters, so validation rejects null, an
        /// empty string or a three-letter value such as "ABC".
        /// </summary>
        [Required]
        [StringLength(2)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(20)]
        public string Name { get; set; }

        /// <summary>
        /// Sortierung and gesperrt map to NOT NULL columns, and a new instance starts with 0 and
        /// false.
        /// </summary>
        public int Sortierung { get; set; }

        public int? Farbe { get; set; }

        public bool gesperrt { get; set; }

        public virtual ICollection<GBAuftragAdresse> GBAuftragAdresse { get; set; }

        public virtual ICollection<GBGemarkungsGemeindeAdresse> GBGemarkungsGemeindeAdresse { get; set; }

        public virtual ICollection<GBGemarkungsLandAdresse> GBGemarkungsLandAdresse { get; set; }

        public virtual ICollection<GBGemarkungsBezirkAdresse> GBGemarkungsBezirkAdresse { get; set; }

        public virtual ICollection<GBGemarkungAdresse> GBGemarkungAdresse { get; set; }

        public virtual ICollection<GBGemarkungsKreisAdresse> GBGemarkungsKreisAdresse { get; set; }
    }
}
