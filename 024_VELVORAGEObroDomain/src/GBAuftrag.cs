/*
 * Maps a GBAuftrag row, the entity that several others in this set reference through a "#Auftrag"
 * column. Scalar properties hold the row's values. C_-prefixed properties hold keys of related
 * rows under '#'-named columns, and virtual navigation properties expose those rows. The
 * constructor gives each of the 21 collection navigations an empty HashSet, so children can be
 * added to a new order before it is saved. Single references such as GBAuftragsart start null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftrag")]
    public class GBAuftrag
    {
        
        /// <summary>
        /// A new collection navigation must be initialised here as well. Otherwise it is null on
        /// new instances, and calling Add on it throws a NullReferenceException until the
        /// collection is filled from the database.
        /// </summary>
        public GBAuftrag()
        {
            this.C_GBKaufartikel = new HashSet<C_GBKaufartikel>();
            this.GBAuftrag1 = new HashSet<GBAuftrag>();
            this.GBAuftragAdresse = new HashSet<GBAuftragAdresse>();
            this.GBAuftragGemarkung = new HashSet<GBAuftragGemarkung>();
            this.GBBemerkung = new HashSet<GBBemerkung>();
            this.GBDienstreise = new HashSet<GBDienstreise>();
            this.GBDokument = new HashSet<GBDokument>();
            this.GBDruckliste = new HashSet<GBDruckliste>();
            this.GBEingangsrechnung = new HashSet<GBEingangsrechnung>();
            this.GBLagerortHistorie = new HashSet<GBLagerortHistorie>();
            this.GBNebenkosten = new HashSet<GBNebenkosten>();
            this.GBRechnung = new HashSet<GBRechnung>();
            this.GBRechnungsansatz = new HashSet<GBRechnungsansatz>();
            this.GBRechnungsdaten = new HashSet<GBRechnungsdaten>();
            this.GBRechnungstext = new HashSet<GBRechnungstext>();
            this.GBSchätzung = new HashSet<GBSchätzung>();
            this.GBTagezeile = new HashSet<GBTagezeile>();
            this.GBTermin = new HashSet<GBTermin>();
            this.GBVorgang = new HashSet<GBVorgang>();
            this.GBAuftragAdresseInfo = new HashSet<GBAuftragAdresseInfo>();
            this.GBAuftragsliste = new HashSet<GBAuftragsliste>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings during validation, and
        /// StringLength caps the value at 20 characters.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Nummer { get; set; }
        /// <summary>
        /// This key points at another GBAuftrag row; null leaves the order without that link.
        /// GBAuftrag1 and GBAuftrag2 are the collection and single navigations over GBAuftrag
        /// itself. Nothing in this class ties either one to this column.
        /// </summary>
        [Column( "#Auftrag#Hauptauftrag" )]
        public Nullable<int> C_Auftrag_Hauptauftrag { get; set; }
        public Nullable<int> Abschnitt { get; set; }
        [StringLength(60)]
        public string Abschnittname { get; set; }
        [Column( "#Projekt" )]
        public Nullable<int> C_Projekt { get; set; }
        [StringLength(200)]
        public string Objekt { get; set; }
        [StringLength(80)]
        public string Lage { get; set; }
        /// <summary>
        /// C_Auftragsart, C_Stundensatz and C_Firma are non-nullable ints, which makes those
        /// relations required. On a new instance they default to 0 until they are assigned.
        /// </summary>
        [Column( "#Auftragsart" )]
        public int C_Auftragsart { get; set; }
        /// <summary>
        /// For the nullable money fields, null means no value was entered, which is different from
        /// a stored 0.
        /// </summary>
        [Column(TypeName = "money")]
        public Nullable<decimal> Gebäudewert { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Bodenwert { get; set; }
        public string Betreff { get; set; }
        /// <summary>
        /// The date column type drops the time of day, so only the calendar day of this value
        /// survives a save.
        /// </summary>
        [Column( TypeName = "date" )]
        public Nullable<System.DateTime> gesperrt_seit { get; set; }
        public bool archiviert { get; set; }
        [StringLength(255)]
        public string TechnikPfad { get; set; }
        public Nullable<long> Korrespondenznr { get; set; }
        public Nullable<double> Rechtswert { get; set; }
        public Nullable<double> Hochwert { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Nebenkosten { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Festpreis { get; set; }
        public Nullable<double> Erledigungsgrad { get; set; }
        public string Notizen { get; set; }
        /// <summary>
        /// Two columns reference GBMitarbeiter, which is why the class has both GBMitarbeiter and
        /// GBMitarbeiter1. The class does not state which column each navigation follows, so check
        /// the relationship mapping before changing either.
        /// </summary>
        [Column( "#Mitarbeiter#verantwortlich" )]
        public Nullable<int> C_Mitarbeiter_verantwortlich { get; set; }
        [Column( "#Lagerort" )]
        public Nullable<int> C_Lagerort { get; set; }
        [Column( "#Mitarbeiter#VorOrtTermin" )]
        public Nullable<int> C_Mitarbeiter_VorOrtTermin { get; set; }
        [Column( "#Stundensatz" )]
        public int C_Stundensatz { get; set; }
        [Column( "#AdresseSchätzung" )]
        public Nullable<int> C_AdresseSchätzung { get; set; }
        [Column(TypeName = "money")]
        public Nullable<decimal> Normalherstellungskosten { get; set; }
        [Column( "#Firma" )]
        public int C_Firma { get; set; }
        [StringLength(80)]
        public string WMSName { get; set; }
        /// <summary>
        /// Every XRechnung string field shares a limit of 64 characters, and longer input fails
        /// validation.
        /// </summary>
        [StringLength(64)]
        public string XRechnungProjektnummer { get; set; }
        [StringLength(64)]
        public string XRechnungProjektname { get; set; }
        [StringLength(64)]
        public string XRechnungVertragsnummer { get; set; }
        /// <summary>
        /// These two XRechnung values are plain nullable ints with no navigation property, so
        /// nothing in this class checks them against another table.
        /// </summary>
        public Nullable<int> XRechnungBemerkungsart { get; set; }
        public Nullable<int> XRechnungBemerkung { get; set; }
        [StringLength(64)]
        public string XRechnungGeschäftsnummer { get; set; }
        [StringLength(64)]
        public string XRechnungVergabenummer { get; set; }
        [StringLength(64)]
        public string XRechnungBestellnummer { get; set; }
    
        /// <summary>
        /// The navigation properties are virtual so that a mapper can override them, for example to
        /// load related rows lazily.
        /// </summary>
        public virtual ICollection<C_GBKaufartikel> C_GBKaufartikel { get; set; }
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual ICollection<GBAuftrag> GBAuftrag1 { get; set; }
        public virtual GBAuftrag GBAuftrag2 { get; set; }
        public virtual GBAuftragsart GBAuftragsart { get; set; }
        public virtual ICollection<GBAuftragAdresse> GBAuftragAdresse { get; set; }
        public virtual ICollection<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }
        public virtual GBLagerort GBLagerort { get; set; }
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }
        public virtual GBMitarbeiter GBMitarbeiter1 { get; set; }
        public virtual GBProjekt GBProjekt { get; set; }
        /// <summary>
        /// This is a single reference to the one GBAuftragUserdaten row whose own key "_#Auftrag"
        /// holds this order's ID.
        /// </summary>
        public virtual GBAuftragUserdaten GBAuftragUserdaten { get; set; }
        public virtual ICollection<GBBemerkung> GBBemerkung { get; set; }
        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
        public virtual ICollection<GBDokument> GBDokument { get; set; }
        public virtual ICollection<GBDruckliste> GBDruckliste { get; set; }
        public virtual ICollection<GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual ICollection<GBLagerortHistorie> GBLagerortHistorie { get; set; }
        public virtual ICollection<GBNebenkosten> GBNebenkosten { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung { get; set; }
        public virtual ICollection<GBRechnungsansatz> GBRechnungsansatz { get; set; }
        public virtual ICollection<GBRechnungsdaten> GBRechnungsdaten { get; set; }
        public virtual ICollection<GBRechnungstext> GBRechnungstext { get; set; }
        public virtual ICollection<GBSchätzung> GBSchätzung { get; set; }
        public virtual ICollection<GBTagezeile> GBTagezeile { get; set; }
        public virtual ICollection<GBTermin> GBTermin { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang { get; set; }
        public virtual ICollection<GBAuftragAdresseInfo> GBAuftragAdresseInfo { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual GBStundensatz GBStundensatz { get; set; }
        public virtual ICollection<GBAuftragsliste> GBAuftragsliste { get; set; }
    }
}
