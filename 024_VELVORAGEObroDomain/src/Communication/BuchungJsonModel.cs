/*
 * Carries one booking record as plain get/set properties for sending out of the WebAPI; it holds
 * no logic.
 */
using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Buchungs-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class BuchungJsonModel
    {
        public int ID { get; set; }
        /// <summary>
        /// Betrag and Restbetrag are decimal, while zugeordnet and erlaubteAbweichung are double;
        /// C# has no implicit conversion between the two, so comparing them needs an explicit cast.
        /// </summary>
        public decimal Betrag { get; set; }
        public double zugeordnet { get; set; }
        public double erlaubteAbweichung { get; set; }
        public bool DTA { get; set; }
        public string Buchungsart { get; set; }
        public string Buchungsnr { get; set; }
        public string Buchungstext { get; set; }
        public bool Gesamtbetrag { get; set; }
        public string Steuerart { get; set; }
        public DateTime? Buchungsdatum { get; set; }
        public DateTime? zugeordnetzum { get; set; }
        public DateTime? abgerechnetzum { get; set; }
        public string Nebenkostenart { get; set; }
        public int auftrag { get; set; }
        /// <summary>
        /// Unlike the nullable date fields, NKLeistungsdatum is a plain DateTime, so an unset value
        /// serializes as DateTime.MinValue.
        /// </summary>
        public DateTime NKLeistungsdatum { get; set; }
        public string Nachweisart { get; set; }
        public string Rechnungsnr { get; set; }
        public bool nichtausgleichen { get; set; }
        public decimal Restbetrag { get; set; }
        public int? Bankkonto_ID { get; set; }
    }
}
