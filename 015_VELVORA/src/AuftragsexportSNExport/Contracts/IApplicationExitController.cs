/*
 * Declares ending the application, with exit code zero unless another one is given.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts
{
    public interface IApplicationExitController
    {
        void Exit(int exitCode = 0);
    }
}
