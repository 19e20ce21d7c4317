/*
 * Runs the Blz import from the UI. Import first asks for a .txt file in an open-file dialog, then
 * asks the user to confirm, and passes the path to BlzImport.Process only when both steps succeed.
 * If the dialog is cancelled, GetFilePath returns null and the confirmation prompt is never shown.
 * Success and failure are both reported in message boxes.
 */
namespace VELVORA.GEObüro.IO
{
    using VELVORA.Core;
    using VELVORA.GEObüro;
    using VELVORA.GEObüro.Windows.Forms;
    using VELVORA.GEObüro.ML;
    using System;
    using System.Windows.Forms;

    internal class BlzManager
    {
        private bool UserConfirmImport()
        {
            // Returns true only when the user clicks OK; Cancel or closing the box returns false.
            return (MessageBox.Show(GEObüroMain.gbform, ml.ml_string(4525, "BIC und neue Blz einlesen, nicht mehr gültige Blz als 'veraltet' markieren?"), ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK);
        }

        private void ImportBlz(string fileName)
        {
            try
            {
                new BlzImport(fileName).Process();
                MessageBox.Show(GEObüroMain.gbform, ml.ml_string(4526, "BIC und neue Blz eingelesen, nicht mehr gültige Blz als 'veraltet' markiert"), ml.ml_string(2028, "Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exception)
            {
                string text = exception.Message;
                // Only one inner level is added, so messages from deeper inner exceptions are not
                // shown.
                if (exception.InnerException != null)
                {
                    text = text + Environment.NewLine + exception.InnerException.Message;
                }
                MessageBox.Show(text);
            }
        }

        public void Import()
        {
            string filePath = this.GetFilePath();
            if ((filePath != null) && this.UserConfirmImport())
            {
                this.ImportBlz(filePath);
            }
        }

        private string GetFilePath()
        {
            string fileName = null;
            // The start folder is built by plain string concatenation, so Basispfad must already
            // end with a path separator.
            OpenFileDialog dialog = new OpenFileDialog {
                Filter = ml.ml_string(4527, "TXT-Dateien|*.txt"),
                DefaultExt = "txt",
                InitialDirectory = GEObüroMain.GBEinstellungen.Basispfad + @"Demo\Daten"
            };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = dialog.FileName;
            }
            return fileName;
        }
    }
}
