using System;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Opens the incidental costs for a new row (id -1) whose date and order are taken as the
    /// defaults of the rows entered next.
    /// </summary>
    [Serializable]
    public class NebenkostenEventArgs : SelectEventArgs
    {
        public DateTime Date { get; }

        public int AuftragId { get; }

        public NebenkostenEventArgs(DateTime date, int auftragId)
            : base("Nebenkosten", -1)
        {
            Date = date;
            AuftragId = auftragId;
        }
    }
}
