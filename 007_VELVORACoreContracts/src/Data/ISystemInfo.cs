/*
 * Declares one query returning the client name as a string.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface ISystemInfo
    {
        string GetClientName();
    }
}
