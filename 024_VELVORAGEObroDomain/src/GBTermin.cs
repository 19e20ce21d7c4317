/*
 * Maps a GBTermin appointment. It has a type, creator and editor, a time span, subject and place,
 * scheduling fields, and optional links to an order, Vorgang, Trupp and address. The
 * GBTerminRessource collection, filled in the constructor, lists the resources booked for it.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTermin")]
    public class GBTermin
    {
        public GBTermin()
        {
            GBTerminRessource = new HashSet<GBTerminRessource>();
        }

        public int ID { get; set; }

        [Column("#Terminart")]
        public int C_Terminart { get; set; }

        /// <summary>
        /// The creator column is non-nullable, while the editor column and geändert are nullable.
        /// An appointment that has never been changed can leave both null.
        /// </summary>
        [Column("#Mitarbeiter#erzeugt_von")]
        public int C_Mitarbeiter_erzeugt_von { get; set; }

        [Column("#Mitarbeiter#geändert_von")]
        public int? C_Mitarbeiter_geändert_von { get; set; }

        public DateTime erzeugt { get; set; }

        public DateTime? geändert { get; set; }

        /// <summary>
        /// Datum_von and Datum_bis are both required DateTime values. Nothing in this class checks
        /// that the end comes after the start.
        /// </summary>
        public DateTime Datum_von { get; set; }

        public DateTime Datum_bis { get; set; }

        public string Beschreibung { get; set; }

        [Column("#Auftrag")]
        public int? C_Auftrag { get; set; }

        [StringLength(256)]
        public string Betreff { get; set; }

        [StringLength(256)]
        public string Ort { get; set; }

        /// <summary>
        /// AllDay, Progress, Type, Status and geschützt are nullable, so null stays distinct from
        /// false or 0.
        /// </summary>
        public bool? AllDay { get; set; }

        public int? Progress { get; set; }

        public string RecurrenceInfo { get; set; }

        public int? Type { get; set; }

        public int? Status { get; set; }

        public bool? geschützt { get; set; }

        [Column("#Vorgang")]
        public int? C_Vorgang { get; set; }

        [Column("#Trupp")]
        public int? C_Trupp { get; set; }

        [Column("#Adresse")]
        public int? C_Adresse { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }

        /// <summary>
        /// GBMitarbeiter and GBMitarbeiter1 are two separate relationships to the same type, one
        /// for each employee column above. These attributes do not say which is which.
        /// </summary>
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter1 { get; set; }

        public virtual GBTerminart GBTerminart { get; set; }

        public virtual GBTrupp GBTrupp { get; set; }

        public virtual GBVorgang GBVorgang { get; set; }

        public virtual ICollection<GBTerminRessource> GBTerminRessource { get; set; }
    }
}
