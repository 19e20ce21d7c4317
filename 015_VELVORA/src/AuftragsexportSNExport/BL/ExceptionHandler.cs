/*
 * Logs each exception, shows its message to the user under a fixed caption, then decides by
 * exception type what happens next.
 */
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSNExport.BL.Exceptions;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using NLog;

namespace VELVORA.AuftragsexportSNExport.BL
{
    internal class ExceptionHandler : IExceptionHandler
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IUserCommunicator communicator;

        public ExceptionHandler(IUserCommunicator communicator)
        {
            this.communicator = communicator;
        }

        public void HandleException(System.Exception ex)
        {
            Logger.Error(ex);
            var caption = "GEObüro Auftragsexport SN";
            var message = ex.Message;

            communicator.Error(caption, message, ex);

            // NotValidException is rethrown to the caller, UserCommunicatorException ends the
            // process with exit code 0, and any other exception is swallowed after being shown.
            if (ex is NotValidException)
                throw ex;

            if (ex is UserCommunicatorException)
                System.Environment.Exit(0);
        }
    }
}
