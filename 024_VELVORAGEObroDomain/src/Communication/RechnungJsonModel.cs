using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Rechnungs-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class RechnungJsonModel
    {
        /// <summary>
        /// Transfer object; several fields change type compared with GBRechnung.
        /// </summary>
        public int ID { get; set; }
        public int Auftrag_ID { get; set; }
        public string Vorgang { get; set; }
        public DateTime Datum { get; set; }
        /// <summary>
        /// Text here, while the entity stores a bool, so the conversion is up to whoever builds the
        /// payload.
        /// </summary>
        public string öffentlich_rechtlich { get; set; }
        public string Rechnung_angerechnet_in { get; set; }
        public DateTime? koDatum { get; set; }
        /// <summary>
        /// Int here, while GBRechnung.Nummer is a long, so larger values will not fit.
        /// </summary>
        public int Nummer { get; set; }
        public string Buchungszeichen { get; set; }
    }
}
