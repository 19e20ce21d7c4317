/*
 * Decides which parts of an Auftrag display to show by searching a configuration string for
 * %-codes. The delegate fetches the string again on every property read, so changes apply at once.
 * Most codes match in either case, but %v selects the employee short name and %V the full name.
 * Example: "%n %V" shows the section name and ShowMitarbeiter is true.
 */
using System;
using System.Linq;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragDisplayParser
    {
        private readonly Func<string> displayConfiguration;

        public AuftragDisplayParser(Func<string> displayConfiguration)
        {
            this.displayConfiguration = displayConfiguration;
        }

        public bool ShowAbschnittname => Contains("%n") || Contains("%N");

        public bool ShowObjekt => Contains("%o") || Contains("%O");

        public bool ShowLagebezeichnung => Contains("%l") || Contains("%L");

        public bool ShowBetreff => Contains("%b") || Contains("%B");

        public bool ShowMitarbeiterKurzname => Contains("%v");

        public bool ShowMitarbeiterName => Contains("%V");

        public bool ShowMitarbeiter => ShowMitarbeiterKurzname || ShowMitarbeiterName;

        public bool ShowGemarkung => Contains("%g") || Contains("%G");

        private bool Contains(string text)
        {
            return displayConfiguration().Contains(text);
        }
    }
}
