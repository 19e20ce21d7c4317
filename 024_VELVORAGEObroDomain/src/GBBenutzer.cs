/*
 * Maps one row of the GBBenutzer table to an object whose scalar properties mirror its columns and
 * whose virtual properties reach related rows in other tables. Column names starting with '#' or
 * '_' are not valid C# identifiers, so Column attributes map them to C_-prefixed properties, and
 * each inner '#' becomes an underscore. StringLength and Required carry the column limits that
 * validation reads. The constructor seeds every collection with an empty HashSet, so related rows
 * can be added to a new user before it is saved.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBBenutzer")]
    public class GBBenutzer
    {
        /// <summary>
        /// Only the collection navigations are seeded here. The single references
        /// GBDokumentBemerkung, GBDokumentBemerkung1 and GBRechtegruppe stay null until they are
        /// set or loaded. The setters are public, so a caller can still replace any set with null.
        /// </summary>
        public GBBenutzer()
        {
            this.GBAdresse = new HashSet<GBAdresse>();
            // GBAdresse1 and GBAdresse2, like GBMessage1 and GBDruckliste1 below, stand for
            // further relationships to the same entity type. No attribute in this class ties any
            // numbered property to a particular foreign key column.
            GBAdresse1 = new HashSet<GBAdresse>();
            GBAdresse2 = new HashSet<GBAdresse>();
            this.GBBemerkung = new HashSet<GBBemerkung>();
            this.GBBookmark = new HashSet<GBBookmark>();
            this.GBDokumentMonitor = new HashSet<GBDokumentMonitor>();
            this.GBDokumentInfo = new HashSet<GBDokumentInfo>();
            this.GBDruckart = new HashSet<GBDruckart>();
            this.GBDruckliste = new HashSet<GBDruckliste>();
            this.GBEingangsrechnung = new HashSet<GBEingangsrechnung>();
            this.GBKostatWeb = new HashSet<GBKostatWeb>();
            this.GBLagerortHistorie = new HashSet<GBLagerortHistorie>();
            this.GBMessage = new HashSet<GBMessage>();
            this.GBMitarbeiter = new HashSet<GBMitarbeiter>();
            this.GBVorgang = new HashSet<GBVorgang>();
            GBMessage1 = new HashSet<GBMessage>();
            GBDruckliste1 = new HashSet<GBDruckliste>();
        }

        /// <summary>
        /// ID has no Key attribute, so it relies on the naming convention that treats a property
        /// called ID as the primary key.
        /// </summary>
        public int ID { get; set; }

        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// This is non-nullable, so a stored user always has a value here, and a new object holds 0
        /// until it is set.
        /// </summary>
        [Column("#Rechtegruppe")]
        public int C_Rechtegruppe { get; set; }

        [StringLength(30)]
        public string Passwort { get; set; }

        [StringLength(8)]
        public string Diktatzeichen { get; set; }

        [StringLength(50)]
        public string Unterschrift { get; set; }

        public int? Farbe { get; set; }

        public bool gesperrt { get; set; }

        [StringLength(50)]
        public string TapiAddress { get; set; }

        public bool WebApp { get; set; }

        /// <summary>
        /// This is nullable, unlike C_Rechtegruppe, so a user may have no entry. A column named
        /// '#A#B' becomes the property C_A_B.
        /// </summary>
        [Column("#DokumentBemerkung#Dokumentbemerkung_lesen")]
        public int? C_DokumentBemerkung_Dokumentbemerkung_lesen { get; set; }

        [Column("#DokumentBemerkung#Dokumentbemerkung_schreiben")]
        public int? C_DokumentBemerkung_Dokumentbemerkung_schreiben { get; set; }

        [Column("_StartpageGuid")]
        public System.Guid? C_StartpageGuid { get; set; }

        /// <summary>
        /// The SQL type 'date' keeps only the calendar day, so any time of day set here is not
        /// stored. C_LastFeedback below works the same way.
        /// </summary>
        [Column("_Sql2014Warnung", TypeName = "date")]
        public System.DateTime? C_Sql2014Warnung { get; set; }

        [Column("_FeedbackInterval")]
        public int? C_FeedbackInterval { get; set; }

        [Column("_LastFeedback", TypeName = "date")]
        public System.DateTime? C_LastFeedback { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }
        public virtual ICollection<GBAdresse> GBAdresse1 { get; set; }
        public virtual ICollection<GBAdresse> GBAdresse2 { get; set; }
        public virtual ICollection<GBBemerkung> GBBemerkung { get; set; }
        /// <summary>
        /// There are two references to GBDokumentBemerkung, matching the two nullable
        /// '#DokumentBemerkung#…' columns above. The class itself does not say which reference goes
        /// with which column.
        /// </summary>
        public virtual GBDokumentBemerkung GBDokumentBemerkung { get; set; }
        public virtual GBDokumentBemerkung GBDokumentBemerkung1 { get; set; }
        public virtual GBRechtegruppe GBRechtegruppe { get; set; }
        public virtual ICollection<GBBookmark> GBBookmark { get; set; }
        public virtual ICollection<GBDokumentMonitor> GBDokumentMonitor { get; set; }
        public virtual ICollection<GBDokumentInfo> GBDokumentInfo { get; set; }
        public virtual ICollection<GBDruckart> GBDruckart { get; set; }
        public virtual ICollection<GBDruckliste> GBDruckliste { get; set; }
        public virtual ICollection<GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual ICollection<GBKostatWeb> GBKostatWeb { get; set; }
        public virtual ICollection<GBLagerortHistorie> GBLagerortHistorie { get; set; }
        public virtual ICollection<GBMessage> GBMessage { get; set; }
        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang { get; set; }
        public virtual ICollection<GBMessage> GBMessage1 { get; set; }
        public virtual ICollection<GBDruckliste> GBDruckliste1 { get; set; }
    }
}
