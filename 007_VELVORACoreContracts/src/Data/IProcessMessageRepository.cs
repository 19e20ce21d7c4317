/*
 * Declares a message store with Peek, Pop, Push and DeleteOldMessages.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IProcessMessageRepository
    {
        IProcessMessage Peek();
        IProcessMessage Pop();
        void Push(IProcessMessage message);
        void DeleteOldMessages();
    }
}
