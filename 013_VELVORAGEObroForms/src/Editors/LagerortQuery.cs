/*
 * Loader query for GBLagerort that passes everything through to DefaultLoaderQuery except the sort
 * order, which is fixed to Name.
 */
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class LagerortQuery : ILoaderQuery
    {
        private DefaultLoaderQuery defaultLoaderQuery = new DefaultLoaderQuery("GBLagerort");
        public string TabellenName
        {
            get { return defaultLoaderQuery.TabellenName; }
        }

        public string IDName
        {
            get { return defaultLoaderQuery.IDName; }
        }

        public string SpaltenOhneID
        {
            get { return defaultLoaderQuery.SpaltenOhneID; }
        }

        public string Joins
        {
            get { return defaultLoaderQuery.Joins; }
        }

        public string Where
        {
            get { return defaultLoaderQuery.Where; }
        }

        public string Order
        {
            // The order is fixed here and does not come from the delegate.
            get { return "Name"; }
        }
    }
}
