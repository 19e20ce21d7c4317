/*
 * Maps a GBStechuhr row for one GBMitarbeiter: a timestamp, a manual flag, a status code, an info
 * text, a change time and a byte array stored in _sha1.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBStechuhr")]
    public class GBStechuhr
    {
        public GBStechuhr()
        {
        }

        public int ID { get; set; }

        [Column("#Mitarbeiter")]
        public int C_Mitarbeiter { get; set; }

        /// <summary>
        /// smalldatetime keeps whole minutes and cannot hold dates before 1900. So 08:15:20 is
        /// saved as 08:15, and an unset DateTime (year 1) fails on save.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime Uhrzeit { get; set; }

        public bool manuell { get; set; }

        public int Status { get; set; }

        [StringLength(50)]
        public string Info { get; set; }

        /// <summary>
        /// This column is non-nullable and has the same smalldatetime limits, so it must be set
        /// before every insert.
        /// </summary>
        [Column("_geändert_am", TypeName = "smalldatetime")]
        public DateTime C_geändert_am { get; set; }

        /// <summary>
        /// MaxLength(8000) bounds the byte array to 8000 bytes. Nothing in this class computes or
        /// checks the value.
        /// </summary>
        [Column("_sha1")]
        [MaxLength(8000)]
        public byte[] C_sha1 { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
    }
}
