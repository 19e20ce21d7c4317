using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Geldbeträge setzen
    /// Es wird eine Ausgabe von Euro formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditCurrencyFormatInitializer {
        /// <summary>
        /// Format für Geldbeträge setzen
        /// Es wird eine Ausgabe von Euro formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditCurrencyFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
        }

        /// <summary>
        /// Both constructors end here, so every caller gets a Numeric mask and the mask as display
        /// format.
        /// </summary>
        public TextEditCurrencyFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repoTextEdit) {
            // Under de-DE, 1234.5 shows as "1.234,50 €". The "c" mask below also follows the
            // current culture.
            repoTextEdit.DisplayFormat.FormatString = "{0:C}";
            repoTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repoTextEdit.EditFormat.FormatString = "{0:C}";
            repoTextEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repoTextEdit.Mask.EditMask = "c";
            repoTextEdit.Mask.MaskType = MaskType.Numeric;
            repoTextEdit.Mask.UseMaskAsDisplayFormat = true;

            new TextEditSelectAllOnEnterInitializer(repoTextEdit);
        }
    }
}
