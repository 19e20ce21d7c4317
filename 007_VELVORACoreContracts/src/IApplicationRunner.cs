/*
 * Declares a single Run entry point with no arguments or result.
 */
namespace VELVORA.Core.Contracts
{
    public interface IApplicationRunner
    {
        void Run();
    }
}
