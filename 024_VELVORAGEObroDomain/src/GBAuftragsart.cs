/*
 * Maps a GBAuftragsart row, the order type that each GBAuftrag must reference. Besides its names,
 * the row holds number-range settings and optional links to a GBKonto, a department and a
 * submission type; the company link is required. Two nullable self-keys point at other
 * GBAuftragsart rows, which is why the class has two collection navigations and two single
 * navigations of its own type. The constructor starts every collection empty, so related rows can
 * be added before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragsart")]
    public class GBAuftragsart
    {
        /// <summary>
        /// All six collections start as empty HashSets. Adding to them never meets null on a fresh
        /// instance, and because Equals is not overridden they compare by reference.
        /// </summary>
        public GBAuftragsart()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
            this.GBAuftragsart1 = new HashSet<GBAuftragsart>();
            this.GBAuftragsart11 = new HashSet<GBAuftragsart>();
            this.GBMitarbeitergruppe = new HashSet<GBMitarbeitergruppe>();
            this.GBTätigkeitsart = new HashSet<GBTätigkeitsart>();
            this.GBVorgangsart = new HashSet<GBVorgangsart>();
        }
    
        public int ID { get; set; }
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }
        [StringLength(60)]
        public string Name { get; set; }
        /// <summary>
        /// The number settings are strings of up to 20 characters rather than ints. Any arithmetic
        /// on them has to parse the text first, and this class does no such parsing.
        /// </summary>
        [StringLength(20)]
        public string nächste_Nummer { get; set; }
        [StringLength(20)]
        public string erste_Nummer { get; set; }
        [StringLength(20)]
        public string letzte_Nummer { get; set; }
        [StringLength(20)]
        public string Inkrement_je_Auftrag { get; set; }
        [StringLength(20)]
        public string Inkrement_je_Jahr { get; set; }
        /// <summary>
        /// This is an int key into GBKonto, reached through the GBKonto navigation. By contrast,
        /// GBArtikelstamm keys its Erlöskonto by Guid into GBErlöskonto.
        /// </summary>
        [Column("#Konto#Erlöskonto")]
        public Nullable<int> C_Konto_Erlöskonto { get; set; }
        public bool privat { get; set; }
        public Nullable<int> Sortierung { get; set; }
        /// <summary>
        /// This is a nullable self-key into GBAuftragsart. Together with C_Auftragsart_Abschnitt it
        /// explains the paired navigations GBAuftragsart1/GBAuftragsart2 and
        /// GBAuftragsart11/GBAuftragsart3, whose pairing with each key this class does not state.
        /// </summary>
        [Column("#Auftragsart#Auftragsnummernzähler")]
        public Nullable<int> C_Auftragsart_Auftragsnummernzähler { get; set; }
        [Column(TypeName = "text")]
        public string Schätzung { get; set; }
        public Nullable<int> Farbe { get; set; }
        [Column("#Abgabeart")]
        public Nullable<int> C_Abgabeart { get; set; }
        [StringLength(120)]
        public string Finanzposition { get; set; }
        /// <summary>
        /// Firma is a required int key and Abteilung a nullable one, so an order type must belong
        /// to a company but may lack a department.
        /// </summary>
        [Column("#Firma")]
        public int C_Firma { get; set; }
        [Column("#Abteilung")]
        public Nullable<int> C_Abteilung { get; set; }
        /// <summary>
        /// This is a non-nullable bool, so a new order type starts with gesperrt set to false.
        /// </summary>
        public bool gesperrt { get; set; }
        [Column("_Auftragsdaten")]
        public string C_Auftragsdaten { get; set; }
        [Column(TypeName = "text")]
        public string Planung { get; set; }
        [Column("#Auftragsart#Abschnitt")]
        public Nullable<int> C_Auftragsart_Abschnitt { get; set; }
    
        public virtual GBAbgabeart GBAbgabeart { get; set; }
        public virtual GBAbteilung GBAbteilung { get; set; }
        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart1 { get; set; }
        public virtual GBAuftragsart GBAuftragsart2 { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart11 { get; set; }
        public virtual GBAuftragsart GBAuftragsart3 { get; set; }
        public virtual GBFirma GBFirma { get; set; }
        public virtual GBKonto GBKonto { get; set; }
        public virtual ICollection<GBMitarbeitergruppe> GBMitarbeitergruppe { get; set; }
        public virtual ICollection<GBTätigkeitsart> GBTätigkeitsart { get; set; }
        public virtual ICollection<GBVorgangsart> GBVorgangsart { get; set; }
    }
}
