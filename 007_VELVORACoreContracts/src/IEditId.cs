/*
 * Declares editing by int id, with no result.
 */
namespace VELVORA.Core.Contracts
{
    public interface IEditId
    {
        void Edit(int id);
    }
}
