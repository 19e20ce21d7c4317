using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    public class TextEditNumberFormatInitializer {
        /// <summary>
        /// Setzt für die Darstellung als auch für die Bearbeitung der Anzahl das Format "N0"
        /// Für die Bearbeitung wird zusätzlich der Mode der Maske auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditNumberFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
            textEdit.Properties.Mask.MaskType = MaskType.Numeric;
        }

        /// <summary>
        /// Setzt für die Darstellung als auch für die Bearbeitung der Anzahl das Format "N0"
        /// Für die Bearbeitung wird zusätzlich der Mode der Maske auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditNumberFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // No format string is set here; the text shown comes from the "N0" mask, because
            // UseMaskAsDisplayFormat is set.
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // "N0" means grouped digits with no decimals, e.g. 1234567 shows as "1.234.567" under
            // de-DE.
            repositoryItem.Mask.EditMask = "N0";
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
