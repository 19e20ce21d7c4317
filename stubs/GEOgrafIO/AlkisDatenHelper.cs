// Stands in for VELVORA.GEOgraf.IO.AlkisDatenHelper: plain, no GEOgraf behind it. Importing the parcel (ALKIS) data that
// GEOgraf puts on the clipboard fails as it does where GEOgraf has put none there.
using System;
using System.Data;

namespace VELVORA.GEOgraf.IO
{
    public class AlkisDatenHelper
    {
        /// <summary>
        /// Adds the parcels that GEOgraf copied to the clipboard to the table (GBAuftragGemarkung rows).
        /// </summary>
        public void ImportGGClipboardDataTo(DataTable table)
        {
            throw new InvalidOperationException("Die Zwischenablage enthält keine Flurstücksdaten aus GEOgraf.");
        }
    }
}
