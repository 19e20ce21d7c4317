/*
 * Declares a check of whether a process message may be received.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IProcessMessageValidator
    {
        bool IsValidForReceive(IProcessMessage message);
    }
}
