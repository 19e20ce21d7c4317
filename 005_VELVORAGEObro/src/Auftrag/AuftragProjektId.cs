/*
 * Maps project ids into the Auftrag id range below -100 and back, so a project can be carried
 * where an Auftrag id is expected.
 */
using System;

namespace VELVORA.GEObüro.Auftrag
{
    class AuftragProjektId
    {
        public static int Convert(string projektId)
        {
            var id = int.Parse(projektId);
            return Convert(id);
        }

        public static int Convert(int projektId)
        {
            // Example: project 5 becomes -105, and ConvertToProjektId turns -105 back into 5.
            // Project 0 would give -100, which IsProjekt does not count.
            return (projektId * -1) - 100;
        }

        public static int ConvertToProjektId(string auftragId)
        {
            var id = int.Parse(auftragId);
            if (IsProjekt(auftragId))
            {
                return (id + 100) * -1;
            }
            throw new ArgumentException("Die AuftragId ist kein Projekt.");
        }

        internal static bool IsProjekt(string auftragId)
        {
            if (string.IsNullOrEmpty(auftragId)) return false;
            // Any text that is not null or empty is parsed, so non-numeric text throws a
            // FormatException.
            return int.Parse(auftragId) < -100;
        }
    }
}
