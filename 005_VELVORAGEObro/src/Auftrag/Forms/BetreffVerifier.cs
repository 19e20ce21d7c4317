/*
 * Shows a warning, without stopping the save, when an Auftrag's Betreff is long. The warning's
 * title and text come from ml.ml_string with German fallback texts. Null or empty text is skipped
 * before the length is read.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.ML;
using System;

namespace VELVORA.GEObüro.Auftrag.Forms
{
    internal class BetreffVerifier
    {
        private Lazy<IUserCommunicator> user;

        public BetreffVerifier(Lazy<IUserCommunicator> user)
        {
            this.user = user;
        }

        public void Verify(string betreff)
        {
            if (IsBetreffTextNull(betreff))
            {
                return;
            }

            if (IsTextLengthBiggerThan500Chars(betreff))
            {
                ShowInfoForBetreffLength();
            }
        }

        private bool IsBetreffTextNull(string betreff) => string.IsNullOrEmpty(betreff);

        private void ShowInfoForBetreffLength()
        {
            // The user communicator is resolved lazily, only when a warning is actually shown.
            user.Value.Warning(
                    ml.ml_string(4676, "Speichern des Auftrags"), ml.ml_string(4675, "Der Betreff ihres Auftrags ist sehr lang. Dies kann zu Ausgabeproblemen im Schriftverkehr führen. \nBitte benutzen Sie \"Notizen\" für größere Informationsmengen. Der Auftrag wird gespeichert.")
                );
        }

        private bool IsTextLengthBiggerThan500Chars(string betreff)
        {
            // The bound is inclusive: 499 characters pass silently, while exactly 500 trigger the
            // warning.
            return GetBetreffLength(betreff) >= 500;
        }

        private int GetBetreffLength(string betreff)
        {
            return betreff.ToString().Length;
        }
    }
}
