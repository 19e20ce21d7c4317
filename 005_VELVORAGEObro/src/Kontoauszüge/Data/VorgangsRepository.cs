/*
 * Plain repository with no overrides: loading and saving are done entirely by the base class,
 * using the given connector and query.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Kontoauszüge.Data
{
    public class VorgangsRepository : DataRowItemRepository<DataRowItem, DataRowItem>
    {
        #region Public Constructors

        public VorgangsRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
        {
        }

        #endregion Public Constructors
    }
}
