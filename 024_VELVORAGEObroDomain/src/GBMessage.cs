/*
 * Maps a GBMessage row with a command number, a required sender and table name, an optional row
 * id, host, XML data and text. It links to up to two GBBenutzer rows through separate columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBMessage")]
    public partial class GBMessage
    {

        #region Properties
        public int ID { get; set; }
        /// <summary>
        /// Datum has no column type, so it maps to SQL Server datetime, whose range excludes
        /// DateTime.MinValue. Set it before saving.
        /// </summary>
        public DateTime Datum { get; set; }
        public int Command { get; set; }
        [Required]
        [StringLength(100)]
        public string Sender { get; set; }
        [Required]
        [StringLength(100)]
        public string Tabelle { get; set; }
        public int? TabelleId { get; set; }
        [Column("#Benutzer")]
        public int? C_Benutzer { get; set; }
        [StringLength(100)]
        public string Host { get; set; }
        [Column(TypeName = "xml")]
        public string Daten { get; set; }
        [Column("#Benutzer#Sender")]
        public int? C_Benutzer_Sender { get; set; }
        public string Text { get; set; }

        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBBenutzer GBBenutzer1 { get; set; }

        #endregion
    }
}
