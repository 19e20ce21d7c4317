// Stands in for VELVORA.GEOgraf.IO.MakroHelper: plain, no GEOgraf behind it. Running a macro fails as it does where
// GEOgraf is not started.
using System;
using System.Data;

namespace VELVORA.GEOgraf.IO
{
    public class MakroHelper
    {
        /// <summary>
        /// Runs GEOgraf's macro for the row (a parcel: Gemarkung, Flur, Flurstück).
        /// </summary>
        public void CallMacro(DataRow row)
        {
            throw new InvalidOperationException("GEOgraf ist nicht gestartet.");
        }
    }
}
