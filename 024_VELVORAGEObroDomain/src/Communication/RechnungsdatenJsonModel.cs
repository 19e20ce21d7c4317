using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Rechnungsdaten-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class RechnungsdatenJsonModel
    {
        /// <summary>
        /// Transfer object that mirrors GBRechnungsdaten without its navigation collections.
        /// </summary>
        public int ID { get; set; }
        public int Auftrag_ID { get; set; }
        public int Ansatznr { get; set; }
        public string Ansatzname { get; set; }
        public string Format { get; set; }
        public DateTime? geändert_am { get; set; }
        /// <summary>
        /// Nullable, like the entity, so an unset lock flag arrives as null and not as false.
        /// </summary>
        public bool? gesperrt { get; set; }
        /// <summary>
        /// Carries the content of the xml column as a plain string.
        /// </summary>
        public string Konfig { get; set; }
        public bool IsVorlage { get; set; }
    }
}
