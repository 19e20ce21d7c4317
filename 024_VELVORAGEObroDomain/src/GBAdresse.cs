/*
 * Entity Framework mapping of the GBAdresse table, the widest entity here: name fields for persons
 * and firms, street and post-box data, bank, tax and payment terms, stamps and many relations. Int
 * properties prefixed C_ map '#'-named columns, and several sit beside navigations of a matching
 * type. The type refers to itself through GBAdresse1 and GBAdresse2, and reaches GBBenutzer,
 * GBKonto, GBTitel and GBMitarbeiter through more than one property each. The constructor gives
 * every collection an empty set, so a new instance can be filled before it is saved.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdresse")]
    public partial class GBAdresse
    {
        public GBAdresse()
        {
            this.GBAdresse1 = new HashSet<GBAdresse>();
            this.GBAdresseKommunikation = new HashSet<GBAdresseKommunikation>();
            this.GBAuftragAdresse = new HashSet<GBAuftragAdresse>();
            this.GBAuftragGemarkung = new HashSet<GBAuftragGemarkung>();
            this.GBDokument = new HashSet<GBDokument>();
            this.GBDruckliste = new HashSet<GBDruckliste>();
            this.GBEingangsrechnung = new HashSet<GBEingangsrechnung>();
            this.GBFirma = new HashSet<GBFirma>();
            this.GBGemarkungsGemeindeAdresse = new HashSet<GBGemarkungsGemeindeAdresse>();
            this.GBGemarkungsLandAdresse = new HashSet<GBGemarkungsLandAdresse>();
            this.GBGemarkungsBezirkAdresse = new HashSet<GBGemarkungsBezirkAdresse>();
            this.GBGemarkungAdresse = new HashSet<GBGemarkungAdresse>();
            this.GBGemarkungsKreisAdresse = new HashSet<GBGemarkungsKreisAdresse>();
            this.GBMitarbeiter = new HashSet<GBMitarbeiter>();
            this.GBMitarbeiter1 = new HashSet<GBMitarbeiter>();
            this.GBTermin = new HashSet<GBTermin>();
            this.GBÜberweisung = new HashSet<GBÜberweisung>();
            this.GBVorgang = new HashSet<GBVorgang>();
            this.GBAuftragAdresseInfo = new HashSet<GBAuftragAdresseInfo>();
            this.GBAuftrag = new HashSet<GBAuftrag>();
            this.GBAdressliste = new HashSet<GBAdressliste>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Kurzname allows at most 8 characters, far fewer than the 64 of each Name field.
        /// </summary>
        [StringLength(8)]
        public string Kurzname { get; set; }

        [StringLength(24)]
        public string Anrede { get; set; }

        [StringLength(64)]
        public string Name1 { get; set; }

        [StringLength(64)]
        public string Name2 { get; set; }

        [StringLength(64)]
        public string Name3 { get; set; }

        [StringLength(64)]
        public string Name4 { get; set; }

        [StringLength(64)]
        public string Name5 { get; set; }

        [StringLength(48)]
        public string Strasse { get; set; }

        /// <summary>
        /// PLZ is the only Required string in this class, so even an address that carries only
        /// Postfach data must have a non-empty PLZ of at most 8 characters.
        /// </summary>
        [Required]
        [StringLength(8)]
        public string PLZ { get; set; }

        [StringLength(64)]
        public string Ort { get; set; }

        [StringLength(24)]
        public string Kundennummer { get; set; }

        [StringLength(128)]
        public string Briefanrede { get; set; }

        /// <summary>
        /// date columns, used here and for SEPASignature, store no time of day, so any time part of
        /// the DateTime is dropped on save.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? GebDatum { get; set; }

        [StringLength(32)]
        public string GebName { get; set; }

        [StringLength(32)]
        public string GebOrt { get; set; }

        [Column("#Konto")]
        public int? C_Konto { get; set; }

        public string Bemerkung { get; set; }

        [StringLength(8)]
        public string Postfach { get; set; }

        [StringLength(8)]
        public string PostfachPLZ { get; set; }

        [StringLength(48)]
        public string PostfachOrt { get; set; }

        /// <summary>
        /// Non-nullable bools such as Archiviert and dauernd map to NOT NULL columns and start as
        /// false; Archiviert and Datum_archiviert are separate columns that nothing here keeps in
        /// step.
        /// </summary>
        public bool Archiviert { get; set; }

        /// <summary>
        /// money keeps four decimal places; null means no value is stored.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Kreditrahmen { get; set; }

        /// <summary>
        /// C# identifiers allow no '#', so each '#' in the column name becomes '_' in the property
        /// name.
        /// </summary>
        [Column("#Adresse#übergeordnet")]
        public int? C_Adresse_übergeordnet { get; set; }

        public bool dauernd { get; set; }

        [Column("#Funktion")]
        public int? C_Funktion { get; set; }

        /// <summary>
        /// smalldatetime rounds to the minute, so a time such as 10:15:40 set on these stamps is
        /// stored as 10:16.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum_archiviert { get; set; }

        /// <summary>
        /// A '_#' in the column name turns into a double underscore in the property, as in
        /// C_Benutzer__angelegt.
        /// </summary>
        [Column("#Benutzer_#angelegt")]
        public int? C_Benutzer__angelegt { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum_angelegt { get; set; }

        [Column("#Benutzer_#geändert")]
        public int? C_Benutzer__geändert { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum_geändert { get; set; }

        public string Notizen { get; set; }

        [Column("#BLZ")]
        public int? C_BLZ { get; set; }

        /// <summary>
        /// Kontonr is a string of at most 22 characters, so leading zeros are kept.
        /// </summary>
        [StringLength(22)]
        public string Kontonr { get; set; }

        [Column("#PAnrede")]
        public int? C_PAnrede { get; set; }

        [Column("#Titel")]
        public int? C_Titel { get; set; }

        [StringLength(64)]
        public string Vorname { get; set; }

        [StringLength(64)]
        public string Nachname { get; set; }

        /// <summary>
        /// The fields ending in 2 sit beside the first set, and neither C_PAnrede nor
        /// C_PAnrede_PAnrede2 has a navigation in this class.
        /// </summary>
        [Column("#PAnrede#PAnrede2")]
        public int? C_PAnrede_PAnrede2 { get; set; }

        [Column("#Titel#Titel2")]
        public int? C_Titel_Titel2 { get; set; }

        [StringLength(64)]
        public string Vorname2 { get; set; }

        [StringLength(64)]
        public string Nachname2 { get; set; }

        /// <summary>
        /// No length is set on Firma, Bemerkung or Notizen, so they map to max-length string
        /// columns, unlike the 64-character name fields.
        /// </summary>
        public string Firma { get; set; }

        [StringLength(64)]
        public string Abteilung { get; set; }

        [StringLength(64)]
        public string Hausnr { get; set; }

        [Column("#Land")]
        public int? C_Land { get; set; }

        [Column("#Bundesland")]
        public int? C_Bundesland { get; set; }

        [StringLength(24)]
        public string AnredeAlt { get; set; }

        [Column("#Konto#Kreditor")]
        public int? C_Konto_Kreditor { get; set; }

        [Column(TypeName = "date")]
        public DateTime? SEPASignature { get; set; }

        /// <summary>
        /// A nullable bool has three states: true, false and not set.
        /// </summary>
        public bool? B2B { get; set; }

        [Column("#Stundensatz")]
        public int? C_Stundensatz { get; set; }

        [Column(TypeName = "smalldatetime")]
        public DateTime? Datum_anonymisiert { get; set; }

        [Column("#Benutzer_#anonymisiert")]
        public int? C_Benutzer__anonymisiert { get; set; }

        /// <summary>
        /// Computed makes EF leave Anonym out of inserts and updates and read it back from the
        /// database after saving, so a value set in code does not persist.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public bool? Anonym { get; set; }

        [StringLength(100)]
        public string LeitwegId { get; set; }

        [StringLength(22)]
        public string GlobaleNummer { get; set; }

        [StringLength(22)]
        public string UstIdNr { get; set; }

        /// <summary>
        /// Steuernummer allows at most 11 characters, and UstIdNr and GlobaleNummer at most 22;
        /// validation rejects longer strings instead of cutting them.
        /// </summary>
        [StringLength(11)]
        public string Steuernummer { get; set; }

        /// <summary>
        /// XRechnungAusgabeFormat and Zahlungsart are plain ints, and no enum or range check in
        /// this class limits their values.
        /// </summary>
        public int? XRechnungAusgabeFormat { get; set; }

        public int? Zahlungsart { get; set; }

        /// <summary>
        /// SkontoProzent is a double and SkontoTage an int, both nullable; nothing here requires
        /// one to be set when the other is.
        /// </summary>
        public double? SkontoProzent { get; set; }

        public int? SkontoTage { get; set; }

        [StringLength(255)]
        public string Zahlungsbedingungen { get; set; }

        [StringLength(64)]
        public string Kontoinhaber { get; set; }

        /// <summary>
        /// GBAdresse1 and GBAdresse2 both have this type, so an address can relate to other
        /// addresses; no attribute here names the linking column.
        /// </summary>
        public virtual ICollection<GBAdresse> GBAdresse1 { get; set; }

        public virtual GBAdresse GBAdresse2 { get; set; }

        public virtual ICollection<GBAdresseKommunikation> GBAdresseKommunikation { get; set; }

        /// <summary>
        /// GBBenutzer, GBBenutzer1 and GBBenutzer2 sit beside three Benutzer columns, but the
        /// suffixes don't show which column each follows, so don't pair them by order.
        /// </summary>
        public virtual GBBenutzer GBBenutzer { get; set; }

        public virtual GBBenutzer GBBenutzer1 { get; set; }

        public virtual GBBundesland GBBundesland { get; set; }

        public virtual GBFunktion GBFunktion { get; set; }

        /// <summary>
        /// In the same way, GBKonto and GBKonto1 sit beside C_Konto and C_Konto_Kreditor, and
        /// GBTitel and GBTitel1 sit beside C_Titel and C_Titel_Titel2, with no attribute stating
        /// the pairing.
        /// </summary>
        public virtual GBKonto GBKonto { get; set; }

        public virtual GBKonto GBKonto1 { get; set; }

        public virtual GBLand GBLand { get; set; }

        public virtual GBTitel GBTitel { get; set; }

        public virtual GBTitel GBTitel1 { get; set; }

        /// <summary>
        /// This is a single reference, not a collection, matching the single key of
        /// GBAdresseUserdaten.
        /// </summary>
        public virtual GBAdresseUserdaten GBAdresseUserdaten { get; set; }

        public virtual ICollection<GBAuftragAdresse> GBAuftragAdresse { get; set; }

        public virtual ICollection<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }

        public virtual ICollection<GBDokument> GBDokument { get; set; }

        public virtual ICollection<GBDruckliste> GBDruckliste { get; set; }

        public virtual ICollection<GBEingangsrechnung> GBEingangsrechnung { get; set; }

        public virtual ICollection<GBFirma> GBFirma { get; set; }

        public virtual ICollection<GBGemarkungsGemeindeAdresse> GBGemarkungsGemeindeAdresse { get; set; }

        public virtual ICollection<GBGemarkungsLandAdresse> GBGemarkungsLandAdresse { get; set; }

        public virtual ICollection<GBGemarkungsBezirkAdresse> GBGemarkungsBezirkAdresse { get; set; }

        public virtual ICollection<GBGemarkungAdresse> GBGemarkungAdresse { get; set; }

        public virtual ICollection<GBGemarkungsKreisAdresse> GBGemarkungsKreisAdresse { get; set; }

        /// <summary>
        /// GBMitarbeiter and GBMitarbeiter1 are two distinct relations to the same type and can
        /// hold different rows.
        /// </summary>
        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }

        public virtual ICollection<GBMitarbeiter> GBMitarbeiter1 { get; set; }

        public virtual ICollection<GBTermin> GBTermin { get; set; }

        public virtual ICollection<GBÜberweisung> GBÜberweisung { get; set; }

        public virtual ICollection<GBVorgang> GBVorgang { get; set; }

        public virtual ICollection<GBAuftragAdresseInfo> GBAuftragAdresseInfo { get; set; }

        public virtual GBStundensatz GBStundensatz { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }

        public virtual GBBenutzer GBBenutzer2 { get; set; }

        /// <summary>
        /// GBAdressliste also holds a GBAdresse collection, so lists and addresses relate
        /// many-to-many, with no join entity among these classes.
        /// </summary>
        public virtual ICollection<GBAdressliste> GBAdressliste { get; set; }
    }
}
