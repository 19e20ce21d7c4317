/*
 * Maps a named settings entry kept per user in GBBenutzereinstellungen, with an optional binary
 * blob and a set of detail rows that starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBenutzereinstellungen")]
    public class GBBenutzereinstellungen
    {
        public GBBenutzereinstellungen()
        {
            GBBenutzereinstellungenDetails = new HashSet<GBBenutzereinstellungenDetails>();
        }

        /// <summary>
        /// This is a plain int column with no user navigation in this class, so reaching the user
        /// takes a lookup by this value.
        /// </summary>
        [Column("#Benutzer")] 
        public int C_Benutzer { get; set; }

        [Required]
        [StringLength(1000)]
        public string Name { get; set; }

        /// <summary>
        /// The 'image' type holds arbitrary bytes. Null is allowed because the property has no
        /// Required attribute.
        /// </summary>
        [Column(TypeName = "image")]
        public byte[] Data { get; set; }

        public int ID { get; set; }

        public bool? AutoSave { get; set; }

        public virtual ICollection<GBBenutzereinstellungenDetails> GBBenutzereinstellungenDetails { get; set; }
    }
}
