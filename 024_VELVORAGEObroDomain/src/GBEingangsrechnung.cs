/*
 * Maps one row of GBEingangsrechnung for Entity Framework: a mandatory address key, optional keys
 * to an order, a Vorgang, a cost centre and a checking user, and several dates that record its
 * handling. GBBuchung rows that refer to it are gathered in its collection.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBEingangsrechnung")]
    public class GBEingangsrechnung
    {
        public GBEingangsrechnung()
        {
            // Starts the booking set empty, so bookings can be attached before the row is saved.
            this.GBBuchung = new HashSet<GBBuchung>();
        }
    
        public int ID { get; set; }

        /// <summary>
        /// Non-nullable, so every row must reference an address; unlike the other key columns, it
        /// cannot be left empty.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse")]
        public int C_Adresse { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Auftrag")]
        public Nullable<int> C_Auftrag { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Vorgang")]
        public Nullable<int> C_Vorgang { get; set; }

        /// <summary>
        /// Like the other date columns here, stored as smalldatetime: rounded to the minute and
        /// limited to 1900 through 2079, so a value outside that range fails when the row is saved.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> fällig_am { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> geprüft_am { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Benutzer#Prüfer")]
        public Nullable<int> C_Benutzer_Prüfer { get; set; }
        public Nullable<double> Skonto { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> bezahlt_am { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Kostenstelle")]
        public Nullable<int> C_Kostenstelle { get; set; }
        public Nullable<bool> Lastschrift { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> angewiesen_am { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(20)]
        public string Rechnungsnr { get; set; }
        public Nullable<int> Belegnr { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> Datum { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        /// <summary>
        /// The only user navigation in this class; C_Benutzer_Prüfer is the only user key column it
        /// has.
        /// </summary>
        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual ICollection<GBBuchung> GBBuchung { get; set; }
        public virtual GBKostenstelle GBKostenstelle { get; set; }
        public virtual GBVorgang GBVorgang { get; set; }
    }
}
