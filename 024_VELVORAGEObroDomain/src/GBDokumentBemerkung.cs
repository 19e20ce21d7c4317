/*
 * Maps a remark entry with a required name of up to 500 characters, plus two sets of users that
 * refer to it, matching the two '#DokumentBemerkung#…' columns on GBBenutzer.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDokumentBemerkung")]
    public class GBDokumentBemerkung
    {
        public GBDokumentBemerkung()
        {
            this.GBBenutzer = new HashSet<GBBenutzer>();
            // Both sets start empty, so users can be added to a new entry before it is saved.
            GBBenutzer1 = new HashSet<GBBenutzer>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(500)]
        public string Name { get; set; }

        public virtual ICollection<GBBenutzer> GBBenutzer { get; set; }
        public virtual ICollection<GBBenutzer> GBBenutzer1 { get; set; }
    }
}
