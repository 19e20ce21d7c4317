/*
 * Maps a GBKostatWeb row that links one GBBenutzer and one GBRechnungsdaten to a required Daten
 * text, with an optional Fehler text, WebId and Gesendet_am.
 */
using System;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBKostatWeb")]
    public partial class GBKostatWeb
    {
        public int ID { get; set; }
        /// <summary>
        /// smalldatetime rounds to the nearest minute. Gesendet_am has no column type, so it uses
        /// Entity Framework's default datetime mapping.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime Datum { get; set; }
        [Required]
        public string Daten { get; set; }
        public string Fehler { get; set; }
        [Column("#Benutzer")]
        public int C_Benutzer { get; set; }
        [Column("#Rechnungsdaten")]
        public int C_Rechnungsdaten { get; set; }
        public int? WebId { get; set; }
        public DateTime? Gesendet_am { get; set; }

        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBRechnungsdaten GBRechnungsdaten { get; set; }
    }
}
