/*
 * Starts the application from a dependency-injection scope: Run checks the command-line parameters
 * and config file, sets a shared exception handler for commands, then resolves the main form and
 * runs the Windows Forms message loop on it until that form closes.
 */
using System.Windows.Forms;
using Autofac;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.Config.IO;
using VELVORA.AuftragsexportSN.Forms;
using VELVORA.Core.Commands;

namespace VELVORA.AuftragsexportSNExport.BL
{
    public class ApplicationStartup
    {
        private readonly ILifetimeScope scope;
        private readonly CommandLineParameter commandLineParameter;

        public ApplicationStartup(ILifetimeScope scope, CommandLineParameter commandLineParameter)
        {
            this.scope = scope;
            this.commandLineParameter = commandLineParameter;
        }

        public void Run()
        {
            // Runs before the handler is registered, so validation exceptions reach the caller of
            // Run directly.
            StartupValidation.Validate(commandLineParameter);
            RegisterExceptionHandler();
            RunMainForm();
        }

        private void RegisterExceptionHandler()
        {
            DefaultCommand<object>.DefaultExecuteExceptionHandler = scope.Resolve<IExceptionHandler>().HandleException;
        }

        private void RunMainForm() => Application.Run(scope.Resolve<MainForm>());
    }
}
