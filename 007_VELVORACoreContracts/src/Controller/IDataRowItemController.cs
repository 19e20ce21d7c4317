/*
 * Adds an id-keyed item lifecycle to the default controller contract: New, Load by id, Delete
 * returning bool, and RejectChanges over a data-table repository.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Contracts.Controller
{
    public interface IDataRowItemController<TId> : IDefaultController
    {
        TId Id { get; }

        void New();
        void Load(TId id);
        bool Delete();
        void RejectChanges();
        IDataTableRepository DataTableRepository { get; }

    }
}
