/*
 * Maps one row of GBDruckliste, which can point at a user, a print type, a document, an order and
 * an address, each through an optional key column whose name starts with '#'. Flags and timestamps
 * on the row hold its print state, and the navigation properties let Entity Framework load the
 * linked rows.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDruckliste")]
    public class GBDruckliste
    {
        public int ID { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Benutzer")]
        public Nullable<int> C_Benutzer { get; set; }
        public Nullable<bool> drucken { get; set; }
        public bool archivieren { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Druckart")]
        public Nullable<int> C_Druckart { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Dokument")]
        public Nullable<int> C_Dokument { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Auftrag")]
        public Nullable<int> C_Auftrag { get; set; }

        /// <summary>
        /// smalldatetime keeps whole minutes only and accepts dates from 1900 to 2079, so 10:15:45
        /// is stored as 10:16; DruckStart below has no such type and keeps the provider's default
        /// date mapping.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> Datum { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Adresse")]
        public Nullable<int> C_Adresse { get; set; }
        public bool sofort_löschen { get; set; }
        [System.ComponentModel.DataAnnotations.StringLength(200)]
        public string DruckHost { get; set; }
        public Nullable<System.DateTime> DruckStart { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.Column("#Benutzer#Übergeben_von")]
        public Nullable<int> C_Benutzer_Übergeben_von { get; set; }

        public string DruckMeldung { get; set; }
        public bool Aktiv { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual GBBenutzer GBBenutzer { get; set; }
        /// <summary>
        /// A second navigation to GBBenutzer, so one row can reference two different users.
        /// </summary>
        public virtual GBBenutzer GBBenutzer1 { get; set; }
        public virtual GBDokument GBDokument { get; set; }
        public virtual GBDruckart GBDruckart { get; set; }
    }
}
