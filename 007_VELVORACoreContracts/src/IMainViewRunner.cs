/*
 * Declares a single parameterless Run method with no result.
 */
namespace VELVORA.Core.Contracts
{
    public interface IMainViewRunner
    {
        void Run();
    }
}
