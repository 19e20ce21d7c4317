// Stands in for VELVORA.GEOgraf.IO.GEOgrafMacro, which sends command lines to a running GEOgraf: GEOgraf is not started
// here, so no macro link is active and sending fails.
using System;

namespace VELVORA.GEOgraf.IO
{
    public class GEOgrafMacro
    {
        /// <summary>
        /// Whether a GEOgraf is running that takes macro commands.
        /// </summary>
        public static bool IsGeografMacroActive()
        {
            return false;
        }

        public void Send(string commandLine)
        {
            throw new InvalidOperationException("GEOgraf ist nicht gestartet.");
        }
    }
}
