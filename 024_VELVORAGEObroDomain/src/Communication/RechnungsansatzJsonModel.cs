using System;

namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Rechnungsansatz-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class RechnungsansatzJsonModel
    {
        /// <summary>
        /// Transfer object for an invoice approach row.
        /// </summary>
        public int ID { get; set; }
        public int Auftrag_ID { get; set; }
        public int Ansatznr { get; set; }
        public string Ansatzname { get; set; }
        public int lfdNummer { get; set; }
        public int typ { get; set; }
        /// <summary>
        /// A tuple, whereas the entity stores Daten as one string of up to 962 characters. The
        /// caller has to convert between the two.
        /// </summary>
        public Tuple<int, string> Daten { get; set; }
    }
}
