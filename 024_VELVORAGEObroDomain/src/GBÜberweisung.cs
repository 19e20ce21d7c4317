/*
 * Maps one payment record with a recipient, an amount, bank details, and due and execution dates.
 * Each record is tied to a required GBFirma and an optional GBAdresse.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class GBÜberweisung
    {
        public int ID { get; set; }
        [Column("#Adresse")]
        public Nullable<int> C_Adresse { get; set; }
        [StringLength(54)]
        public string Empfänger { get; set; }
        public bool Überweisung { get; set; }
        /// <summary>
        /// The money column type keeps four decimal places, so amounts with more digits do not
        /// survive storage as given.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal Betrag { get; set; }
        public Nullable<int> Rate { get; set; }
        [StringLength(32)]
        public string Konto { get; set; }
        [StringLength(11)]
        public string BLZ { get; set; }
        [StringLength(378)]
        public string Verwendungszweck { get; set; }
        /// <summary>
        /// smalldatetime keeps time only to the minute, so seconds set on Fällig or Ausgeführt are
        /// rounded when stored.
        /// </summary>
        [Column(TypeName = "smalldatetime")]
        public System.DateTime Fällig { get; set; }
        [Column(TypeName = "smalldatetime")]
        public Nullable<System.DateTime> Ausgeführt { get; set; }
        [StringLength(4)]
        public string SequenceType { get; set; }
        public Nullable<bool> B2B { get; set; }
        /// <summary>
        /// This is a plain int, so every row must belong to a GBFirma, while C_Adresse may be null.
        /// </summary>
        [Column("#Firma")]
        public int C_Firma { get; set; }
        public Nullable<System.DateTime> SEPASignature { get; set; }
        public Nullable<System.DateTime> AusführungsTermin { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBFirma GBFirma { get; set; }
    }
    
}
