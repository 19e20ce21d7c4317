/*
 * Adds a BindingList<I> export to the generic item data-table repository.
 */
using System.ComponentModel;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDataRowItemRepository<I> : IGenericItemDataTableRepository<I>
    {
        BindingList<I> ToBindingList();
    }
}
