/*
 * Declares a per-property read-only check on a class-constrained item.
 */
namespace VELVORA.Core.Contracts.Behaviors
{ 
    public interface IReadonlyBehavior<TItem> where TItem : class
    {
        bool IsReadOnly(string propertyName, TItem item);
    }

}
