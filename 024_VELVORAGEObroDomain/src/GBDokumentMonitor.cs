/*
 * Maps a watch entry that ties a GBDokumentInfo to a user, a computer name of up to 20 characters
 * and a required file path, with a flag that turns watching on or off.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDokumentMonitor")]
    public class GBDokumentMonitor
    {
        public int ID { get; set; }

        [Column("#DokumentInfo")]
        public int C_DokumentInfo { get; set; }

        [Column("#Benutzer#Bearbeiter")]
        public int C_Benutzer_Bearbeiter { get; set; }

        [Required]
        [StringLength(20)]
        public string Computer { get; set; }

        public System.DateTime Datum { get; set; }

        [Required]
        [StringLength(500)]
        public string Dateipfad { get; set; }

        /// <summary>
        /// This bool is non-nullable and false on a new object, so an entry starts inactive unless
        /// the flag is set.
        /// </summary>
        public bool Überwachung_aktiv { get; set; }

        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBDokumentInfo GBDokumentInfo { get; set; }
    }
}
