/*
 * Declares item management: a creation check, creation, attaching at an index that defaults to -1,
 * and delete marking.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IRepositoryManager<T>
    {
        bool CanCreate();
        T CreateNew();
        void Attach(T item, int index = -1);
        void MarkForDelete(T item);
    }

}
