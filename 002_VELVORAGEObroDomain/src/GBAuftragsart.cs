/*
 * Maps an order type with short and long names, string number-range settings, flags, a color, text
 * columns, and links to a company, a department and a GBAbgabeart. It lists the orders, staff
 * groups and other types tied to it. It can also point to two other order types through
 * C_Auftragsart_Auftragsnummernzähler and C_Auftragsart_Abschnitt.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragsart")]
    public partial class GBAuftragsart
    {
        /// <summary>
        /// All six collections start empty so an unsaved type can take children; two of them hold
        /// order types of this same class.
        /// </summary>
        public GBAuftragsart()
        {
            this.GBAuftrag = new HashSet<GBAuftrag>();
            GBAuftragsart1 = new HashSet<GBAuftragsart>();
            GBAuftragsart11 = new HashSet<GBAuftragsart>();
            this.GBMitarbeitergruppe = new HashSet<GBMitarbeitergruppe>();
            this.GBTätigkeitsart = new HashSet<GBTätigkeitsart>();
            this.GBVorgangsart = new HashSet<GBVorgangsart>();
        }

        public int ID { get; set; }

        /// <summary>
        /// Required with StringLength(4), so EF6 validation accepts 1 to 4 characters; an empty
        /// string fails just as null does.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [StringLength(60)]
        public string Name { get; set; }

        [Column("#Konto#Erlöskonto")]
        public int? C_Konto_Erlöskonto { get; set; }

        /// <summary>
        /// The three number fields and both increments are strings of up to 20 characters, so any
        /// sort or comparison on them goes by character: "10" comes before "9" unless the values
        /// are padded.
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

        public bool privat { get; set; }

        public int? Sortierung { get; set; }

        [Column("#Auftragsart#Auftragsnummernzähler")]
        public int? C_Auftragsart_Auftragsnummernzähler { get; set; }

        /// <summary>
        /// text is SQL Server's legacy large non-Unicode type, so Schätzung and Planung keep only
        /// characters from the database code page and cannot be compared with = in queries.
        /// </summary>
        [Column(TypeName = "text")]
        public string Schätzung { get; set; }

        public int? Farbe { get; set; }

        [Column("#Abgabeart")]
        public int? C_Abgabeart { get; set; }

        [StringLength(120)]
        public string Finanzposition { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        [Column("#Abteilung")]
        public int? C_Abteilung { get; set; }

        public bool gesperrt { get; set; }

        [Column("_Auftragsdaten")]
        public string C_Auftragsdaten { get; set; }

        [Column(TypeName = "text")]
        public string Planung { get; set; }

        [Column("#Auftragsart#Abschnitt")]
        public int? C_Auftragsart_Abschnitt { get; set; }

        public virtual GBAbgabeart GBAbgabeart { get; set; }

        public virtual GBAbteilung GBAbteilung { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }

        /// <summary>
        /// The pairs GBAuftragsart1/GBAuftragsart2 and GBAuftragsart11/GBAuftragsart3 follow the
        /// two self-referencing columns; their names do not say which pair belongs to which column.
        /// </summary>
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
