/*
 * Repository of IDokumentAnhang rows loaded by printjob id, with a select query that carries that
 * PrintjobId.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IDokumentAnhängeRepository : IDataRowItemRepository<IDokumentAnhang>
    {
        void Load(int printjobId);
    }

    public interface IDokumentAnhängeQuery : ISelectQuery
    {
        int PrintjobId { get; set; }

    }
}
