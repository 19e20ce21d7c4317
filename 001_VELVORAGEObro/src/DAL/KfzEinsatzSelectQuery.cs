/*
 * Supplies an ISelectQuery whose select text is produced by GBKfzEinsatz for the firm currently
 * held by the injected IFirmaSelection. Parameters and TableSelect return null.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.DAL
{
    public class KfzEinsatzSelectQuery : ISelectQuery
    {
        private readonly IFirmaSelection firma;

        public KfzEinsatzSelectQuery(IFirmaSelection firma)
        {
            this.firma = firma;
        }

        #region ISelectQuery Members

        public IEnumerable<object> Parameters
        {
            get { return null;}
        }
        public string Select
        {
            // This is evaluated on every read, so the text follows whatever FirmaId the selection
            // holds at that moment.
            get { return GBKfzEinsatz.SelectGBKfzEinsatz(firma.FirmaId); }
        }
        public string TableSelect
        {
            get { return null; }
        }
        #endregion
    }
}
