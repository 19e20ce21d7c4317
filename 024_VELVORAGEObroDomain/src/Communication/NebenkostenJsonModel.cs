using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Nebenkosten-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class NebenkostenJsonModel
    {
        /// <summary>
        /// Transfer object; the cost type appears as key text plus the name and short name resolved
        /// from it.
        /// </summary>
        public int ID { get; set; }
        public DateTime Datum { get; set; }
        public bool abgerechnet { get; set; }
        public string Nebenkostenart { get; set; }
        public string Nebenkostenart_Name { get; set; }
        public string Nebenkostenart_Kurzname { get; set; }
        public string Abrechnungsart { get; set; }
        /// <summary>
        /// Holds the same value as the C_Auftrag column on GBNebenkosten.
        /// </summary>
        public int Auftrag_ID { get; set; }
        /// <summary>
        /// Nullable quantity, matching the entity's optional Anzahl.
        /// </summary>
        public double? Anzahl { get; set; }
        public decimal Betrag { get; set; }
        public string Text { get; set; }
        public int? Vorgang { get; set; }
        public int? Artikelstamm { get; set; }
    }
}
