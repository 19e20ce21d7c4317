/*
 * Declares opening by int id, with no result.
 */
namespace VELVORA.Core.Contracts
{
    public interface IOpenId
    {
        void Open(int id);
    }
}
