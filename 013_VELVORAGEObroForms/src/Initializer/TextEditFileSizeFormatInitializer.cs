using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// "MB" is only a label: the value is shown as stored, without any conversion from bytes.
    /// </summary>
    public class TextEditFileSizeFormatInitializer {
        /// <summary>
        /// Format für Bytegrößen setzen
        /// Es wird eine Ausgabe in MB formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditFileSizeFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
            textEdit.Properties.Mask.MaskType = MaskType.Numeric;
        }

        /// <summary>
        /// Format für Bytegrößen setzen
        /// Es wird eine Ausgabe in MB formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditFileSizeFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "{0}" applies no number formatting; digits and decimals come from the mask, because
            // UseMaskAsDisplayFormat is set.
            repositoryItem.DisplayFormat.FormatString = "{0} MB";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} MB";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // The mask has twelve integer digit placeholders with thousands grouping and always
            // two decimals, e.g. 1536.5 shows as "1.536,50 MB" under de-DE.
            repositoryItem.Mask.EditMask = "###,###,###,##0.00 MB";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
