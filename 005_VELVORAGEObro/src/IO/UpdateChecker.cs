/*
 * Checks a server for a newer program version and lets the user download it. StartUpdateCheck
 * fetches an XML document from the URL in UpdateCheckIni on a pool thread, rejects HTML replies,
 * deserializes the XML into info and reads the version the user chose to skip. The dialog step is
 * then posted back to the calling thread's synchronization context. A manual check (showDialog)
 * waits, reports errors and always reports the outcome. An automatic check runs in the background,
 * stays silent when up to date and stays quiet for a skipped version.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Lizenzen;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace VELVORA.GEObüro.IO
{
    public class UpdateChecker
    {
        /// <summary>
        /// Key under which the skipped version text is stored.
        /// </summary>
        private const string ParameterName = "UpdateChecker";
        private const string UpdateMessageTitle = "Aktualisierung verfügbar";
        /// <summary>
        /// Written by ConvertXmlToUpdateInfo on the worker thread and read later by the posted
        /// dialog code.
        /// </summary>
        private UpdateInfo info;
        private UpdateCheckIni updateCheckIni;
        private IGEObüroParameter parameter;
        private Func<IUserCommunicator> communicatorFactory;

        public UpdateChecker(LizenzManager lizenzManager, IGEObüroParameter parameter, Func<IUserCommunicator> communicatorFactory)
        {
            this.communicatorFactory = communicatorFactory;
            this.parameter = parameter;
            this.updateCheckIni = new UpdateCheckIni(lizenzManager);
        }
        public void CheckUpdate(bool showDialog)
        {
            try
            {
                // When showDialog is false the task is not awaited, so failures inside it are not
                // observed here.
                var task = StartUpdateCheck(showDialog);

                if (showDialog)
                {
                    // Waiting rethrows a task failure wrapped in an AggregateException, which the
                    // catch wraps again with a hint to check the ini file.
                    task.Wait();
                }
            }
            catch (Exception ex)
            {
                // Automatic checks swallow the error without any message.
                if (showDialog)
                {
                    throw new Exception("Bitte prüfen Sie die 'updatecheck.ini' im Programmverzeichnis.", ex);
                }
            }
        }

        private async Task<string> GetVersionsXmlAsync()
        {
            using (var httpClient = new HttpClient())
            {
                return await httpClient.GetStringAsync(updateCheckIni.UpdateURL);
            }
        }

        private void ConvertXmlToUpdateInfo(string xml)
        {
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(UpdateInfo));
                using (var reader = new StringReader(xml))
                {
                    info = (UpdateInfo)mySerializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Die Updateinformationen konnten nicht verarbeitet werden.", ex);
            }
        }

        private string GetSkippedVersion()
        {
            return Parameter.ReadStringParameter(ParameterName, false);
        }

        private Task StartUpdateCheck(bool showDialog)
        {
            // Captured on the calling thread before Task.Run, so the dialog can later be posted
            // back to that thread.
            var syncContext = SynchronizationContext.Current;

            return Task.Run(async () =>
            {
                string xml = await GetVersionsXmlAsync();
                ValidateXml(xml);
                ConvertXmlToUpdateInfo(xml);
                var skippedVersion = GetSkippedVersion();
                TryProvideVersionDownload(showDialog, syncContext, skippedVersion);
            });
        }

        private void ValidateXml(string xml)
        {
            // A server that answers with an HTML page instead of update XML is treated as having
            // no update information.
            if (xml.StartsWith("<!doctype html>", StringComparison.OrdinalIgnoreCase))
            {
                throw new Exception("Unter der angegebenen Update-Url wurden keine Updateinformationen gefunden.");
            }
        }

        private void TryProvideVersionDownload(bool showDialog, SynchronizationContext syncContext, string skippedVersion)
        {
            // Manual checks always go on to the dialog; automatic ones stop when the server's
            // version equals the stored skipped version.
            if (showDialog || !ShouldVersionSkipped(skippedVersion))
            {
                syncContext.Post(_ => AskUserForAction(showDialog), null);
            }
        }

        private bool ShouldVersionSkipped(string skippedVersion)
        {
            // Compares the full Version text: a stored "2.1 (345)" matches only if both the
            // version and the revision are equal.
            return skippedVersion == Version;
        }

/// <summary>
/// Prüft, ob zur aktuell verwendeten Version ein Update bereitsteht
/// </summary>
private void AskUserForAction(bool showDialog)
{
    var user = communicatorFactory.Invoke();
    if (IsCurrentVersionDifferentToServerVersion())
    {

        // showDialog is passed as noSkipButton, so manual checks ask a plain question and
        // automatic ones offer to skip the version.
        ShowDownloadMessage(user, showDialog);
    }
    else
    {
        if (showDialog)
        {
            if (info != null)
            {
                ShowInfoVersionIsUpToDate(user);
            }
            else
            {
                // info is still null here only if nothing was deserialized, which is reported as a
                // connection problem.
                ShowErrorNoConnectionToServer(user);
            }
        }
    }
}

        private void ShowDownloadMessage(IUserCommunicator user, bool noSkipButton)
        {
            bool? userAnswer = AskUserForProcess(user, noSkipButton);
            ProcessAnswer(userAnswer);
        }

        private void ShowErrorNoConnectionToServer(IUserCommunicator user)
        {
            user.Error("Auf Updates prüfen", "Es konnte keine Verbindung zum Update-Server hergestellt werden.");
        }

        private void ShowInfoVersionIsUpToDate(IUserCommunicator user)
        {
            user.Info("Auf Updates prüfen", "Sie verwenden die aktuellste Version.");
        }

        private bool IsCurrentVersionDifferentToServerVersion()
        {
            // Only the revision is compared, and any difference counts as an available update.
            return info != null && info.Produkt.Release.Revision != parameter.ShortRevision;
        }

        /// <summary>
        /// Fragt den Benutzer, ob die neue Version heruntergeladen werden soll
        /// </summary>
        private bool? AskUserForProcess(IUserCommunicator user, bool noSkipButton)
        {
            // The version is shown as a link to the release description URL, written with B and a
            // markup tags.
            var text = "Es ist eine neue Version verfügbar: <B><a href='" + info.Produkt.Release.BeschreibungURL + "'>" + Version + "</a></B>" +
                                "\r\n\r\nSoll diese jetzt heruntergeladen werden?";

            if (noSkipButton)
            {
                return ShowQuestionWithoutSkipOption(user, text);
            }
            else
            {
                return ShowQuestionWithSkipOption(user, text);
            }
        }

        private bool? ShowQuestionWithSkipOption(IUserCommunicator user, string message)
        {
            // Keys are DialogResult values, each mapped to the caption shown on its button.
            var btns = new System.Collections.Generic.Dictionary<object, string>() { { DialogResult.Yes, " Ja " }, { DialogResult.No, " Nein (Überspringen) " }, { DialogResult.Cancel, " Erneut erinnern " } };
            message += "\r\n\r\nSie können die Version auch später über den Menüpunkt <B>Hilfe -> Auf Updates prüfen</B> herunterladen.";
            return user.QuestionCancel(UpdateMessageTitle, message, true, btns);
        }

        private bool? ShowQuestionWithoutSkipOption(IUserCommunicator user, string message)
        {
            bool? userAnswer = user.Question(UpdateMessageTitle, message, true, null);
            if (!userAnswer.HasValue)
            {
                return null;
            }
            return userAnswer;
        }

        private void ProcessAnswer(bool? answer)
        {
            // With no answer nothing is stored, so the next automatic check asks again.
            if (!answer.HasValue)
            {
                return;
            }
            if (answer.Value)
            {
                // Only absolute http or https URLs are passed to Process.Start; anything else is
                // silently ignored.
                if (TryGetDownloadUri(info.Produkt.Release.DownloadURL, out Uri downloadUri))
                {
                    Process.Start(downloadUri.AbsoluteUri);
                }
            }
            else
            {
                // Declining stores the offered Version, so automatic checks skip it until the
                // server offers a different one.
                Parameter.WriteStringParameter(ParameterName, Version);
            }
        }

        private static bool TryGetDownloadUri(string url, out Uri uri)
        {
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Example: Version "5.2" and Revision "1234" give "5.2 (1234)". It needs info to be set.
        /// </summary>
        private string Version => info.Produkt.Release.Version + " (" + info.Produkt.Release.Revision + ")";
    }
}
