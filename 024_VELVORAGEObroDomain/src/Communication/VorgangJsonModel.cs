using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Vorgangs-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class VorgangJsonModel
    {
        /// <summary>
        /// Transfer object for a Vorgang; zum is optional, while ab and Stand are always set.
        /// </summary>
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public int Auftrag_ID { get; set; }
        public string Vorgangskartei { get; set; }
        public DateTime ab { get; set; }
        public DateTime? zum { get; set; }
        public DateTime Stand { get; set; }
    }
}
