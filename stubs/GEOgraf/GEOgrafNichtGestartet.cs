// Part of the stand-in for VELVORA.GEOgraf (the link to the CAD program GEOgraf, which does not run here).
using System;

namespace VELVORA.GEOgraf
{
    /// <summary>
    /// The error of every step that needs GEOgraf.
    /// </summary>
    internal static class GEOgrafNichtGestartet
    {
        public static InvalidOperationException Fehler()
        {
            return new InvalidOperationException("GEOgraf ist nicht gestartet.");
        }
    }
}
