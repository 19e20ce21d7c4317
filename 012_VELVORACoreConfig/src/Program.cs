/*
 * Entry point that routes command and startup exceptions to one error display, running the starter
 * and calling Finish on both the normal and the failing path.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.Core.Config
{
    public class Program
    {
        public static void Start()
        {
            DefaultCommand<object>.DefaultExecuteExceptionHandler = exception => ShowException(exception);

            try
            {
                ProgramStarter.Instance.Run();
                ProgramStarter.Instance.Finish();
            }
            catch (Exception e)
            {
                ProgramStarter.Instance.Finish();
                ShowException(e);
            }
        }

        private static void ShowException(Exception e)
        {
            var description = e.Message;
            // Only the innermost exception's message is shown, and an error wrapping a
            // SilentException shows nothing, since the type check also uses the innermost one.
            while (e.InnerException != null)
            {
                description = e.InnerException.Message;
                e = e.InnerException;
            }

            if (e is SilentException)
                return;

            var title = "Fehler";
            // Cancellations get a separate dialog title.
            if (e is OperationCanceledException)
                title = "Abbruch";

            CoreFactory
                .CreateUserCommunicator(null)
                .Error(title, description, e);
        }
    }
}
