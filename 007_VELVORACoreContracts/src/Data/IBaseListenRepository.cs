/*
 * Adds two integer-id setters, for items and query, to IDataTableRepository.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IBaseListenRepository : IDataTableRepository
    {
        void SetIdToListenItems(int id);
        void SetIdToQuery(int id);
    }
}
