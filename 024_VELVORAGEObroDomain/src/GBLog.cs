/*
 * Maps a GBLog row with optional date, user number, text and a Level of up to 50 characters. ID is
 * the key by naming convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBLog")]
    public partial class GBLog
    {
        public DateTime? Datum { get; set; }
        [Column("#Benutzer")]
        public int? C_Benutzer { get; set; }
        public string Text { get; set; }
        [StringLength(50)]
        public string Level { get; set; }
        public int ID { get; set; }
    }
}
