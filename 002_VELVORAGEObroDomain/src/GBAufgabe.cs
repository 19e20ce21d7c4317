/*
 * Maps a task row that belongs to a required task group and can carry a status, a company and an
 * assignee. It also records who created the task and who last edited it, and when.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAufgabe")]
    public partial class GBAufgabe
    {
        public int ID { get; set; }

        [Column("#AufgabenGruppe")]
        public int C_AufgabenGruppe { get; set; }

        [Column("#AufgabenStatus")]
        public int? C_AufgabenStatus { get; set; }

        [Required]
        [StringLength(200)]
        public string Name { get; set; }

        public string Beschreibung { get; set; }

        [Column("#Benutzer#Bearbeiter")]
        public int? C_Benutzer_Bearbeiter { get; set; }

        [Column("#Firma")]
        public int? C_Firma { get; set; }

        public DateTime? Fällig_am { get; set; }

        /// <summary>
        /// Non-nullable with no column type, so EF6 maps it to datetime; an unset value is
        /// DateTime.MinValue, which datetime cannot hold, so it must be set before saving.
        /// </summary>
        public DateTime Erstellt_am { get; set; }

        [Column("#Benutzer#Erstellt_von")]
        public int C_Benutzer_Erstellt_von { get; set; }

        public DateTime? Bearbeitet_am { get; set; }

        [Column("#Benutzer#Bearbeitet_von")]
        public int? C_Benutzer_Bearbeitet_von { get; set; }

        [StringLength(200)]
        public string TableName { get; set; }

        /// <summary>
        /// TableName and TableId are plain values with no navigation, so EF neither checks nor
        /// loads the row they name.
        /// </summary>
        public int? TableId { get; set; }

        public string Parameter { get; set; }

        public int? Sortierung { get; set; }

        public int? Farbe { get; set; }

        public virtual GBAufgabenGruppe GBAufgabenGruppe { get; set; }

        public virtual GBAufgabenStatus GBAufgabenStatus { get; set; }

        /// <summary>
        /// Three navigations of type GBBenutzer sit beside three user columns; their names do not
        /// say which column each one follows, so confirm the mapping before relying on one.
        /// </summary>
        public virtual GBBenutzer GBBenutzer { get; set; }

        public virtual GBBenutzer GBBenutzer1 { get; set; }

        public virtual GBBenutzer GBBenutzer2 { get; set; }

        public virtual GBFirma GBFirma { get; set; }
    }
}
