/*
 * Data reader model that turns each row the reader yields into a FirmaItem, using the connector
 * and loader query passed in.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Firmen.Models
{
    public class FirmaModel : DataReaderModel<FirmaItem>
    {
        public FirmaModel(VELVORA.Core.Contracts.Data.IDbConnector connector, VELVORA.Core.Contracts.Data.ILoaderQuery query) : base(connector, query)
        {
        }

        protected override FirmaItem CreateItem(OleDbDataReader reader)
        {
            return new FirmaItem(reader);
        }
    }
}
