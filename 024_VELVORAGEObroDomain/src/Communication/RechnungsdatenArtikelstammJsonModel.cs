using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Rechnungsdaten-Artikelstamm-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class RechnungsdatenArtikelstammJsonModel
    {
        /// <summary>
        /// Transfer object for a priced article entry that is tied to one Rechnungsdaten row.
        /// </summary>
        public int ID { get; set; }
        public string Beschreibung { get; set; }
        public decimal Betrag { get; set; }
        /// <summary>
        /// The von and bis dates are both required; the type does not check that von comes before
        /// bis.
        /// </summary>
        public DateTime von { get; set; }
        public DateTime bis { get; set; }
        public bool gesperrt { get; set; }
        public int Rechnungsdaten_ID { get; set; }
    }
}
