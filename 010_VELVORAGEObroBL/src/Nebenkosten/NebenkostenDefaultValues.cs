/*
 * Holds an immutable pair of a date and an AuftragID, which the Nebenkosten view model hands to
 * the controller as default values.
 */
using System;

namespace VELVORA.GEObüro.BL.Nebenkosten
{
    public class NebenkostenDefaultValues
    {
        public NebenkostenDefaultValues(DateTime date, int auftragsId)
        {
            Date = date;
            AuftragID = auftragsId;
        }

        public DateTime Date { get; }

        public int AuftragID { get; }
    }
}
