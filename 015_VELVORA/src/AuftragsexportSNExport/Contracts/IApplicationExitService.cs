/*
 * Ends the application, using exit code zero when none is given.
 */
namespace VELVORA.AuftragsexportSNExport.Contracts
{
    public interface IApplicationExitService
    {
        void Exit(int exitCode = 0);
    }
}
