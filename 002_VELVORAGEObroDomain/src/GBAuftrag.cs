/*
 * Maps an order row, the hub of this model. Besides its own fields (number, object, location,
 * money values, coordinate pair, XRechnung data), it links to GBProjekt, GBAuftragsart, GBFirma,
 * GBStundensatz, GBLagerort and two GBMitarbeiter. It also holds 22 child collections, among them
 * GBRechnung, GBDokument and GBTermin. Orders can point to other orders of the same type. The
 * constructor gives every collection an empty HashSet, so an unsaved order can collect children
 * that EF inserts together with it on SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftrag")]
    public partial class GBAuftrag
    {
        /// <summary>
        /// All 22 collection navigations start empty here; a collection left null would throw on
        /// the first Add to a new order.
        /// </summary>
        public GBAuftrag()
        {
            this.C_GBKaufartikel = new HashSet<C_GBKaufartikel>();
            this.GBAngebot = new HashSet<GBAngebot>();
            GBAuftrag1 = new HashSet<GBAuftrag>();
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
        /// Required with at most 20 characters; by default EF6 validation on SaveChanges rejects
        /// null, empty and longer values.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Nummer { get; set; }

        /// <summary>
        /// Nullable, so an order may have no value here; together with the same-type navigations
        /// GBAuftrag1 and GBAuftrag2, it means walks from order to order need a cycle guard.
        /// </summary>
        [Column("#Auftrag#Hauptauftrag")]
        public int? C_Auftrag_Hauptauftrag { get; set; }

        public int? Abschnitt { get; set; }

        [StringLength(60)]
        public string Abschnittname { get; set; }

        [Column("#Projekt")]
        public int? C_Projekt { get; set; }

        [StringLength(200)]
        public string Objekt { get; set; }

        [StringLength(80)]
        public string Lage { get; set; }

        /// <summary>
        /// Non-nullable int, so a new order holds 0 here until it is set.
        /// </summary>
        [Column("#Auftragsart")]
        public int C_Auftragsart { get; set; }

        /// <summary>
        /// The money type keeps four decimal places, which is finer than EF6's default decimal
        /// mapping.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal? Gebäudewert { get; set; }

        [Column(TypeName = "money")]
        public decimal? Bodenwert { get; set; }

        public string Betreff { get; set; }

        /// <summary>
        /// The date type stores no time of day, so any time part set on this value is lost on save.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime? gesperrt_seit { get; set; }

        public bool archiviert { get; set; }

        [StringLength(255)]
        public string TechnikPfad { get; set; }

        public long? Korrespondenznr { get; set; }

        /// <summary>
        /// Rechtswert and Hochwert are each nullable on their own, so nothing here forces both of
        /// them to be set together.
        /// </summary>
        public double? Rechtswert { get; set; }

        public double? Hochwert { get; set; }

        [Column(TypeName = "money")]
        public decimal? Nebenkosten { get; set; }

        [Column(TypeName = "money")]
        public decimal? Festpreis { get; set; }

        public double? Erledigungsgrad { get; set; }

        public string Notizen { get; set; }

        [Column("#Mitarbeiter#verantwortlich")]
        public int? C_Mitarbeiter_verantwortlich { get; set; }

        [Column("#Lagerort")]
        public int? C_Lagerort { get; set; }

        [Column("#Mitarbeiter#VorOrtTermin")]
        public int? C_Mitarbeiter_VorOrtTermin { get; set; }

        /// <summary>
        /// Like C_Auftragsart, C_Stundensatz and C_Firma are non-nullable ints, so each one holds 0
        /// on a new order until it is set.
        /// </summary>
        [Column("#Stundensatz")]
        public int C_Stundensatz { get; set; }

        [Column("#Adresse#Schätzung")]
        public int? C_Adresse_Schätzung { get; set; }

        [Column(TypeName = "money")]
        public decimal? Normalherstellungskosten { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        [StringLength(80)]
        public string WMSName { get; set; }

        /// <summary>
        /// Of the XRechnung string fields, all but XRechnungLieferinfoPlz (10 characters) and
        /// XRechnungBemerkung (no limit) are capped at 64 characters, and EF6 validation rejects
        /// longer values on save.
        /// </summary>
        [StringLength(64)]
        public string XRechnungProjektnummer { get; set; }

        [StringLength(64)]
        public string XRechnungVertragsnummer { get; set; }

        public int? XRechnungBemerkungsart { get; set; }

        [StringLength(64)]
        public string XRechnungGeschäftsnummer { get; set; }

        [StringLength(64)]
        public string XRechnungBestellnummer { get; set; }

        [StringLength(64)]
        public string XRechnungProjektname { get; set; }

        [StringLength(64)]
        public string XRechnungLieferName { get; set; }

        public int? XRechnungLieferKennung { get; set; }

        [StringLength(64)]
        public string XRechnungLieferKennungID { get; set; }

        [StringLength(64)]
        public string XRechnungLieferStraßeHausnummer { get; set; }

        [StringLength(10)]
        public string XRechnungLieferinfoPlz { get; set; }

        [StringLength(64)]
        public string XRechnungLieferinfoOrt { get; set; }

        public int? XRechnungLieferinfoLand { get; set; }

        [StringLength(64)]
        public string XRechnungLieferinfoAdressZusatz1 { get; set; }

        [StringLength(64)]
        public string XRechnungLieferinfoAdressZusatz2 { get; set; }

        [StringLength(64)]
        public string XRechnungVergabenummer { get; set; }

        [StringLength(64)]
        public string XRechnungAuftragsnummer { get; set; }

        public string XRechnungBemerkung { get; set; }

        public virtual ICollection<C_GBKaufartikel> C_GBKaufartikel { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }

        public virtual ICollection<GBAngebot> GBAngebot { get; set; }

        /// <summary>
        /// GBAuftrag1 and GBAuftrag2 both use this same type, one as a collection and one as a
        /// single reference, so following them can lead back to this order.
        /// </summary>
        public virtual ICollection<GBAuftrag> GBAuftrag1 { get; set; }

        public virtual GBAuftrag GBAuftrag2 { get; set; }

        public virtual GBAuftragsart GBAuftragsart { get; set; }

        public virtual ICollection<GBAuftragAdresse> GBAuftragAdresse { get; set; }

        public virtual ICollection<GBAuftragGemarkung> GBAuftragGemarkung { get; set; }

        public virtual GBLagerort GBLagerort { get; set; }

        /// <summary>
        /// Two navigations of type GBMitarbeiter sit beside two employee columns; their names do
        /// not say which column each one follows, so confirm the mapping before relying on one.
        /// </summary>
        public virtual GBMitarbeiter GBMitarbeiter { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter1 { get; set; }

        public virtual GBProjekt GBProjekt { get; set; }

        /// <summary>
        /// GBAuftragUserdaten uses the order key as its own key, so an order has at most one of
        /// these rows.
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

        /// <summary>
        /// GBAuftragsliste also holds a collection of orders, so the two are related many-to-many;
        /// EF6 keeps the pairs in a join table that has no entity class.
        /// </summary>
        public virtual ICollection<GBAuftragsliste> GBAuftragsliste { get; set; }
    }
}
