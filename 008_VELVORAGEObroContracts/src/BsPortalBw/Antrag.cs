/*
 * One portal application with its order list, applicant and cost-bearer contacts, an optional
 * cost-acceptance attachment and a message. The PropertyChanged weaver attribute makes the setters
 * raise change notifications.
 */
using System.Collections.Generic;
using PropertyChanged;

namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    [AddINotifyPropertyChangedInterface]
    public class Antrag
    {
        public int DocId { get; set; }
        public int? AuftragId { get; set; }
        /// <summary>
        /// The list is get-only and created up front, so callers add to it instead of replacing it.
        /// </summary>
        public List<Bestellung> Bestellungen { get; } = new List<Bestellung>();
        public int? AuftragsartId { get; set; }
        public Kontakt Antragsteller { get; set; } = new Kontakt();
        public Kontakt Kostenträger { get; set; } = new Kontakt();
        public DateiAnhang KostenübernahmeErklärung { get; set; }
        public string Mitteilung { get; set; }
        public string ProcessId { get; set; }
    }
}
