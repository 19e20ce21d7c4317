using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

using System;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Setzt den Mode der Bearbeitungsmaske auf "Simple" und das entsprechende Format für das TextEdit-Control bzw. RepositoryItem.
    /// Dabei wird ein Event hinzu registriert, welches die Eingabe in einen Monatsnamen umwandelt.
    /// </summary>
    public class TextEditMonatFormatInitializer {
        /// <summary>
        /// Setzt den Mode der Bearbeitungsmaske auf "Simple" und das entsprechende Format für das TextEdit-Control.
        /// Dabei wird ein Event hinzu registriert, welches die Eingabe in einen Monatsnamen umwandelt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditMonatFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
            // Only the TextEdit path sets the mask type, and no edit mask pattern is set at all.
            textEdit.Properties.Mask.MaskType = MaskType.Simple;
        }

        /// <summary>
        /// Setzt das entsprechende Format für das RepositoryItem.
        /// Dabei wird ein Event hinzu registriert, welches die Eingabe in einen Monatsnamen umwandelt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditMonatFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // The handler sits on the repository item, so every editor built from it shows month
            // names. It also keeps this instance alive as long as the item exists.
            repositoryItem.CustomDisplayText += RepositoryItem_CustomDisplayText;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }

        private void RepositoryItem_CustomDisplayText(object sender, CustomDisplayTextEventArgs e) {
            // Only a boxed int from 1 to 12 is replaced. Other types such as long, decimal or
            // string, and values out of range, keep their default text.
            if (e.Value is int month && month >= 1 && month <= 12) {
                e.DisplayText = GetMonthForValue(month);
            }
        }

        private string GetMonthForValue(int month) {
            // Any valid year gives the same month name. "MMMM" uses the current culture, e.g. 3
            // becomes "März" under de-DE.
            return new DateTime(2010, month, 1).ToString("MMMM");
        }
    }
}
