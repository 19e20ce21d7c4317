/*
 * InitProgrammEnde logs and then calls the exit service with its default exit code. With
 * ApplicationExitService this ends the process, so no code after the call runs.
 */
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using NLog;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class ProgrammEndeViewModel : IProgrammEndeViewModel
    {
        private readonly IApplicationExitService applicationExitService;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public ProgrammEndeViewModel(
            IApplicationExitService applicationExitService)
        {
            this.applicationExitService = applicationExitService;
        }

        public void InitProgrammEnde()
        {
            logger.Info($"InitProgrammEnde");
            applicationExitService.Exit();
        }
    }
}
