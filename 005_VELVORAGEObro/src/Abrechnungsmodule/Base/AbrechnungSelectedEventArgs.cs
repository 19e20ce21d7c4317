/*
 * Carries two flags with an Abrechnung selection event, Added and ShowAufteilung; the
 * parameterless constructor sets both to false.
 */
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    public class AbrechnungSelectedEventArgs : EventArgs
    {
        public readonly bool Added;
        public readonly bool ShowAufteilung;

        public AbrechnungSelectedEventArgs() : this(false, false)
        {
        }

        public AbrechnungSelectedEventArgs(bool added, bool showAufteilung)
        {
            Added = added;
            ShowAufteilung = showAufteilung;
        }
    }
}
