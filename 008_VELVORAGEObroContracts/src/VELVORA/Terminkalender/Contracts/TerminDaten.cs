using System;

namespace VELVORA.Terminkalender.Contracts
{
    /// <summary>
    /// A new appointment handed to the calendar process as XML (ProcessMessageManager.GetDatenFrom).
    /// </summary>
    public class TerminDaten
    {
        public string Beschreibung { get; set; }

        /// <summary>The employee whose calendar gets the appointment.</summary>
        public int ResourceId { get; set; }

        public DateTime Start { get; set; }
    }
}
