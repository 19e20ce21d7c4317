// Stands in for VELVORA.GEOgraf.IO.GEOgrafXmlReader, which reads the surveying work from GEOgraf's project export: that
// needs GEOgraf, which is not started here.
using System;
using VELVORA.GEOgraf.Data;

namespace VELVORA.GEOgraf.IO
{
    public class GEOgrafXmlReader
    {
        /// <summary>
        /// One entry for each exported text.
        /// </summary>
        public GEOgrafDaten[] ReadGEOgrafDaten(string[] xmlDaten)
        {
            throw new InvalidOperationException("GEOgraf ist nicht gestartet.");
        }
    }
}
