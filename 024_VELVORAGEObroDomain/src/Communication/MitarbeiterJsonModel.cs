/*
 * Carries one employee record as plain get/set properties for the WebAPI; it holds no logic.
 * Several fields parallel GBMitarbeiter but differ in type or spelling, so filling it from the
 * entity takes explicit per-field assignments.
 */
using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Mitarbeiter-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class MitarbeiterJsonModel
    {
        public int ID { get; set; }
        /// <summary>
        /// Mitarbeitergruppe is a string here, while GBMitarbeiter stores the group as the integer
        /// C_Mitarbeitergruppe.
        /// </summary>
        public string Mitarbeitergruppe { get; set; }
        public string Benutzer { get; set; }
        public string Name { get; set; }
        public string MitarbeiterKurzname { get; set; }
        public int Personalnr { get; set; }
        public string Raum { get; set; }
        public string Telefon { get; set; }
        public string Handy { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Hauptaufgaben { get; set; }
        public DateTime? Geburtsdatum { get; set; }
        public string StrasseHausnr { get; set; }
        public string Ort { get; set; }
        public string PLZ { get; set; }
        public string Niederlassung { get; set; }
        public float? Arbeitszeitbeginn { get; set; }
        public string Abteilung { get; set; }
        /// <summary>
        /// The seven SollStd_ fields are non-nullable double, matching GBMitarbeiter.
        /// </summary>
        public double SollStd_MO { get; set; }
        public double SollStd_DI { get; set; }
        public double SollStd_MI { get; set; }
        public double SollStd_DO { get; set; }
        public double SollStd_FR { get; set; }
        public double SollStd_SA { get; set; }
        public double SollStd_SO { get; set; }
        /// <summary>
        /// Spelled UrlaubsStdproTag, unlike UrlaubsStdProTag on GBMitarbeiter, so a case-sensitive
        /// name-based mapper would not pair them.
        /// </summary>
        public double UrlaubsStdproTag { get; set; }
        public decimal KostenProStd { get; set; }
        public double Urlaub_Alt { get; set; }
        public double Urlaub_Akt { get; set; }
        public double Sonderurlaub { get; set; }
        public double Krank { get; set; }
        public double Überstundensaldo { get; set; }
        public string Tagegeldtarif { get; set; }
        /// <summary>
        /// Gesperrt is capitalized here while the entity uses gesperrt.
        /// </summary>
        public DateTime? Gesperrt { get; set; }
        public DateTime? AusgewertetBis { get; set; }
        public DateTime Firmeneintritt { get; set; }
        public DateTime? Firmenaustritt { get; set; }
        public string SV_Nummer { get; set; }
        public string SV_Schlüssel { get; set; }
        public int? Tätigkeit_A { get; set; }
        public int? Tätigkeit_B { get; set; }
        public int? Zähler_Reststd { get; set; }
        public int? Zähler_Plusstd { get; set; }
        public int? Sortierung { get; set; }
        public int? Farbe { get; set; }
        public string DarstellungsColor { get; set; }
        /// <summary>
        /// Named differently from the entity's Überstunden_ausbezahlen, so it must be assigned
        /// explicitly.
        /// </summary>
        public bool? Überstunden_im_voraus_ausbezahlt { get; set; }
        public bool? schwerbehindert { get; set; }
        public DateTime? Mutterschutz_von { get; set; }
        public DateTime? Mutterschutz_bis { get; set; }
        public DateTime? Elternzeit_von { get; set; }
        public DateTime? Elternzeit_bis { get; set; }
        /// <summary>
        /// The Pausen_ fields are double, but GBMitarbeiter stores them as float?, so a null needs
        /// a value chosen for it here, and float-to-double widening can show extra digits, e.g.
        /// 0.1f becomes 0.100000001490116.
        /// </summary>
        public double Pausen_MO { get; set; }
        public double Pausen_DI { get; set; }
        public double Pausen_MI { get; set; }
        public double Pausen_DO { get; set; }
        public double Pausen_FR { get; set; }
        public double Pausen_SA { get; set; }
        public double Pausen_SO { get; set; }
        public string FirmaFirma { get; set; }
        public string FirmaKurzbezeichnung { get; set; }
        /// <summary>
        /// Spelled Ueberstunden_Inklusive, unlike the entity's Überstunden_inklusive.
        /// </summary>
        public float? Ueberstunden_Inklusive { get; set; }
    }
}
