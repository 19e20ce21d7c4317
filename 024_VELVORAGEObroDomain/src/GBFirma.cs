/*
 * Maps one row of GBFirma for Entity Framework: a required Kurzname, Name and Lizenzname, a
 * mandatory address, two long number fields and a block of XML text. Seven collections gather the
 * orders, order types, bookings, vehicles, staff, transfers and invoices that reference the row.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBFirma")]
    public class GBFirma
    {
        public GBFirma()
        {
            // All seven collections start empty, so a new instance can receive child rows before
            // it is saved.
            this.GBAuftrag = new HashSet<GBAuftrag>();
            this.GBAuftragsart = new HashSet<GBAuftragsart>();
            this.GBBuchung = new HashSet<GBBuchung>();
            this.GBKraftfahrzeug = new HashSet<GBKraftfahrzeug>();
            this.GBMitarbeiter = new HashSet<GBMitarbeiter>();
            this.GBÜberweisung = new HashSet<GBÜberweisung>();
            this.GBRechnung = new HashSet<GBRechnung>();
        }
    
        public int ID { get; set; }
        /// <summary>
        /// Required plus StringLength means Entity Framework's validation on SaveChanges rejects a
        /// null value, or one longer than 8 characters, before any SQL is sent.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(8)]
        public string Kurzname { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(50)]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse")]
        public int C_Adresse { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(12)]
        public string Lizenzname { get; set; }
        /// <summary>
        /// Non-nullable long, so a new instance starts at 0 unless it is set.
        /// </summary>
        public long Rechnungsnr { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(20)]
        public string Stammnummer { get; set; }
        public long Angebotsnr { get; set; }

        /// <summary>
        /// Mapped to the column _datevXML of SQL Server type xml; the string must hold well-formed
        /// XML, or the database refuses the write.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("_datevXML", TypeName = "xml")]
        public string C_datevXML { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(18)]
        public string GläubigerID { get; set; }
        public Nullable<short> Belegnr_Präfix { get; set; }
        public bool Aktiv { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }
        public virtual ICollection<GBAuftragsart> GBAuftragsart { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual ICollection<GBKraftfahrzeug> GBKraftfahrzeug { get; set; }
        public virtual ICollection<GBMitarbeiter> GBMitarbeiter { get; set; }
        public virtual ICollection<GBÜberweisung> GBÜberweisung { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung { get; set; }
    }
}
