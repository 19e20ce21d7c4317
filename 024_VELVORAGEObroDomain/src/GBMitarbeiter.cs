/*
 * Maps one employee row of the GBMitarbeiter table for Entity Framework via data annotations:
 * scalar columns with length, type and name mappings, plus virtual navigations to related tables.
 * Foreign-key values live in the C_ properties, whose database columns begin with '#'. The
 * constructor fills every collection navigation with an empty HashSet so items can be added to a
 * new employee before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBMitarbeiter")]
    public class GBMitarbeiter
    {
        /// <summary>
        /// Starting each collection empty rather than null lets code call Add or iterate without a
        /// null check.
        /// </summary>
        public GBMitarbeiter()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
            this.GBAuftrag1 = new HashSet<GBAuftrag>();
            this.GBDienstreiseMitarbeiter = new HashSet<GBDienstreiseMitarbeiter>();
            this.GBKraftfahrzeug = new HashSet<GBKraftfahrzeug>();
            this.GBLohnexport = new HashSet<GBLohnexport>();
            this.GBMitarbeiterFingerprint = new HashSet<GBMitarbeiterFingerprint>();
            this.GBStechuhr = new HashSet<GBStechuhr>();
            this.GBTagestamm = new HashSet<GBTagestamm>();
            this.GBTagezeile = new HashSet<GBTagezeile>();
            this.GBTruppMitarbeiter = new HashSet<GBTruppMitarbeiter>();
            this.GBTermin = new HashSet<GBTermin>();
            this.GBTermin1 = new HashSet<GBTermin>();
        }

        /// <summary>
        /// By Entity Framework convention an int property named ID becomes the key, generated by
        /// the database as identity.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Required and at most 8 characters, limits Entity Framework uses for the column
        /// definition and, where validation runs, for rejecting values.
        /// </summary>
        [StringLength(8)]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Column names starting with '#' are mapped explicitly because a C# identifier cannot
        /// contain that character; the property takes the C_ prefix instead.
        /// </summary>
        [Column("#Mitarbeitergruppe")]
        public int C_Mitarbeitergruppe { get; set; }

        [Column("#Benutzer")]
        public int? C_Benutzer { get; set; }

        public int Personalnr { get; set; }

        [Column("#Adresse")]
        public int C_Adresse { get; set; }

        /// <summary>
        /// Nullable, unlike C_Adresse; GBAdresse and GBAdresse1 are two separate references to the
        /// address table.
        /// </summary>
        [Column("#Adresse#Niederlassung")]
        public int? C_Adresse_Niederlassung { get; set; }

        [Column("#Abteilung")]
        public int? C_Abteilung { get; set; }

        /// <summary>
        /// Stored in the legacy SQL Server image type, so the whole picture is read whenever the
        /// employee row is loaded.
        /// </summary>
        [Column(TypeName = "image")]
        public byte[] Foto { get; set; }

        [StringLength(24)]
        public string Raum { get; set; }

        [StringLength(24)]
        public string Telefon { get; set; }

        [StringLength(24)]
        public string Handy { get; set; }

        [StringLength(24)]
        public string Fax { get; set; }

        [StringLength(64)]
        public string Email { get; set; }

        public string Hauptaufgaben { get; set; }

        /// <summary>
        /// The SollStd_ values are non-nullable doubles, so an unset day reads as 0.
        /// </summary>
        public double SollStd_MO { get; set; }

        public double SollStd_DI { get; set; }

        public double SollStd_MI { get; set; }

        public double SollStd_DO { get; set; }

        public double SollStd_FR { get; set; }

        public double SollStd_SA { get; set; }

        public double SollStd_SO { get; set; }

        public double Urlaubstage { get; set; }

        public double UrlaubsStdProTag { get; set; }

        /// <summary>
        /// SQL Server money keeps four decimal places, so a decimal with more fractional digits is
        /// rounded when stored, e.g. 12.34567 becomes 12.3457.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal KostenProStd { get; set; }

        public double Urlaub_Alt { get; set; }

        public double Urlaub_Akt { get; set; }

        public double Sonderurlaub { get; set; }

        public double Krank { get; set; }

        public double Überstundensaldo { get; set; }

        [Column("#Tagegeldtarif")]
        public int? C_Tagegeldtarif { get; set; }

        /// <summary>
        /// The date type stores no time of day, so any time portion set here is lost on save; the
        /// same holds for the other date columns.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? gesperrt { get; set; }

        [Column(TypeName = "date")]
        public DateTime? AusgewertetBis { get; set; }

        /// <summary>
        /// Firmeneintritt is non-nullable, so an unset value stores DateTime.MinValue rather than
        /// NULL.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime Firmeneintritt { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Firmenaustritt { get; set; }

        [StringLength(16)]
        public string SV_Nummer { get; set; }

        [StringLength(4)]
        public string SV_Schlüssel { get; set; }

        public int? Tätigkeit_A { get; set; }

        public int? Tätigkeit_B { get; set; }

        public int? Zähler_Reststd { get; set; }

        public int? Zähler_Plusstd { get; set; }

        public int? Sortierung { get; set; }

        public int? Farbe { get; set; }

        public bool? Überstunden_ausbezahlen { get; set; }

        public bool? schwerbehindert { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Geburtsdatum { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Mutterschutz_von { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Mutterschutz_bis { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Elternzeit_von { get; set; }

        [Column(TypeName = "date")]
        public DateTime? Elternzeit_bis { get; set; }

        public float? Pausen_MO { get; set; }

        public float? Pausen_DI { get; set; }

        public float? Pausen_MI { get; set; }

        public float? Pausen_DO { get; set; }

        public float? Pausen_FR { get; set; }

        public float? Pausen_SA { get; set; }

        public float? Pausen_SO { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        public float? Arbeitszeitbeginn { get; set; }

        public float? Überstunden_inklusive { get; set; }
        public bool Tagebuchpflicht { get; set; }
        /// <summary>
        /// Navigation properties are virtual so Entity Framework can override them in proxies for
        /// lazy loading or change tracking, when those are enabled.
        /// </summary>
        public virtual GBAbteilung GBAbteilung { get; set; }
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresse GBAdresse1 { get; set; }
        /// <summary>
        /// Two collections of the same type mean two separate relationships from GBAuftrag to this
        /// class; GBTermin and GBTermin1 are the same case.
        /// </summary>
        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
        public virtual ICollection<GBAuftrag> GBAuftrag1 { get; set; }
        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual ICollection<GBDienstreiseMitarbeiter> GBDienstreiseMitarbeiter { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual ICollection<GBKraftfahrzeug> GBKraftfahrzeug { get; set; }
        public virtual ICollection<GBLohnexport> GBLohnexport { get; set; }
        public virtual GBMitarbeitergruppe GBMitarbeitergruppe { get; set; }
        public virtual ICollection<GBMitarbeiterFingerprint> GBMitarbeiterFingerprint { get; set; }
        public virtual GBTagegeldtarif GBTagegeldtarif { get; set; }
        public virtual ICollection<GBStechuhr> GBStechuhr { get; set; }
        public virtual ICollection<GBTagestamm> GBTagestamm { get; set; }
        public virtual ICollection<GBTagezeile> GBTagezeile { get; set; }
        public virtual ICollection<GBTruppMitarbeiter> GBTruppMitarbeiter { get; set; }
        public virtual GBMitarbeiterUserdaten GBMitarbeiterUserdaten { get; set; }
        public virtual ICollection<GBTermin> GBTermin { get; set; }
        public virtual ICollection<GBTermin> GBTermin1 { get; set; }
    }
}
