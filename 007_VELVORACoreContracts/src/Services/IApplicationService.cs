/*
 * Declares a single parameterless RefreshUI call with no result or other members.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface IApplicationService
    {
        void RefreshUI();
    }
}
