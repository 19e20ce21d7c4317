/*
 * Adds a BindingList of items to the base repository contract.
 */
using System.ComponentModel;

namespace VELVORA.Core.Contracts.Data
{
    public interface IItemRepository<I> : IBaseRepository
    {
        BindingList<I> Items { get; }
    }

}
