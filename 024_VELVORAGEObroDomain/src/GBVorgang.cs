/*
 * Maps the GBVorgang table. Each row has a required link to GBVorgangsart and optional links to an
 * Auftrag, Adresse, Dokument, Benutzer and GEOgrafHistorie. It also holds several dates and
 * collections of dependent Angebot, Rechnung, Nebenkosten, Termin and Eingangsrechnung records.
 * Instances can also relate to other GBVorgang rows through GBVorgang1 and GBVorgang2.
 */
namespace VELVORA.GEObüro.Domain
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations.Schema;
    
    [Table("GBVorgang")]
    public class GBVorgang
    {
        /// <summary>
        /// Initialises every collection navigation, including the self-referencing GBVorgang1, as
        /// an empty HashSet. Code can then add children to a new instance at once.
        /// </summary>
        public GBVorgang()
        {
            this.GBAngebot = new HashSet<GBAngebot>();
            this.GBEingangsrechnung = new HashSet<GBEingangsrechnung>();
            this.GBNebenkosten = new HashSet<GBNebenkosten>();
            this.GBRechnung = new HashSet<GBRechnung>();
            this.GBTermin = new HashSet<GBTermin>();
            this.GBVorgang1 = new HashSet<GBVorgang>();
        }
    
        public int ID { get; set; }
        [Column("#Auftrag")]
        public Nullable<int> C_Auftrag { get; set; }
        /// <summary>
        /// This is a plain int, not a nullable one, so every row must name a Vorgangsart, unlike
        /// the optional int? links around it.
        /// </summary>
        [Column("#Vorgangsart")]
        public int C_Vorgangsart { get; set; }
        /// <summary>
        /// Datum has no date column type, so it keeps its time of day. Frist, Ende and Geplant are
        /// stored as date, so the database keeps only the day.
        /// </summary>
        public Nullable<System.DateTime> Datum { get; set; }
        [Column(TypeName = "date")]
        public Nullable<System.DateTime> Frist { get; set; }
        [Column(TypeName = "date")]
        public Nullable<System.DateTime> Ende { get; set; }
        public Nullable<long> Korrespondenznr { get; set; }
        [Column("#Adresse")]
        public Nullable<int> C_Adresse { get; set; }
        [Column("#Dokument")]
        public Nullable<int> C_Dokument { get; set; }
        [Column("_erzeugt")]
        public Nullable<System.DateTime> C_erzeugt { get; set; }
        /// <summary>
        /// The column name contains two # segments. The Column attribute supplies it because such a
        /// name cannot be a C# identifier.
        /// </summary>
        [Column("#Benutzer#Bearbeiter")]
        public Nullable<int> C_Benutzer_Bearbeiter { get; set; }
        public string Bemerkung { get; set; }
        [Column("#Vorgang#übergeordnet")]
        public Nullable<int> C_Vorgang_übergeordnet { get; set; }
        [Column(TypeName = "date")]
        public Nullable<System.DateTime> Geplant { get; set; }
        [Column("#GEOgrafHistorie")]
        public Nullable<int> C_GEOgrafHistorie { get; set; }
    
        public virtual GBAdresse GBAdresse { get; set; }
        public virtual ICollection<GBAngebot> GBAngebot { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBDokument GBDokument { get; set; }
        public virtual ICollection<GBEingangsrechnung> GBEingangsrechnung { get; set; }
        public virtual GBGEOgrafHistorie GBGEOgrafHistorie { get; set; }
        public virtual ICollection<GBNebenkosten> GBNebenkosten { get; set; }
        public virtual ICollection<GBRechnung> GBRechnung { get; set; }
        public virtual ICollection<GBTermin> GBTermin { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang1 { get; set; }
        public virtual GBVorgang GBVorgang2 { get; set; }
        public virtual GBVorgangsart GBVorgangsart { get; set; }
    }
}
