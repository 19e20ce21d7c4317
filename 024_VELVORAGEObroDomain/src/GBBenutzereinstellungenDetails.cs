/*
 * Maps a detail row of a settings entry. Its primary key spans all six columns in Column Order 0
 * to 5, so two rows clash only when every value is the same, and changing any one value makes it a
 * different row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    public class GBBenutzereinstellungenDetails
    {
        [Key]
        [Column(Order = 0)]
        [StringLength(100)]
        public string Identifier { get; set; }

        /// <summary>
        /// DatabaseGeneratedOption.None stops this int key part from being treated as an identity
        /// column, so the caller must set it to the ID of the owning settings entry.
        /// </summary>
        [Key]
        [Column("#Benutzereinstellungen", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Benutzereinstellungen { get; set; }

        [Key]
        [Column(Order =2)]
        [StringLength(1000)]
        public string Name { get; set; }

        [Key]
        [Column(Order = 3)]
        [StringLength(1000)]
        public string Control { get; set; }

        [Key]
        [Column(Order = 4)]
        [StringLength(1000)]
        public string DataType { get; set; }

        /// <summary>
        /// Even the xml Data column is part of the key, so it must be set before saving, just like
        /// the other key parts.
        /// </summary>
        [Key]
        [Column(Order = 5, TypeName = "xml")]
        public string Data { get; set; }

        public virtual GBBenutzereinstellungen GBBenutzereinstellungen { get; set; }
    }
}
