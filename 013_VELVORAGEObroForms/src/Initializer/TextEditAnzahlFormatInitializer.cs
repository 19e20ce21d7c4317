using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Sets the mask "f2", a fixed-point number with two decimals. Both constructors
    /// set MaskType to Numeric.
    /// </summary>
    public class TextEditAnzahlFormatInitializer {
        /// <summary>
        /// Setzt für die Bearbeitung der Anzahl die Maske "f2"
        /// Für die Bearbeitung wird zusätzlich der Mode der Maske auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit-Control für das Format gesetzt werden soll.</param>
        public TextEditAnzahlFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
            // Runs after the chained repository-item constructor has finished.
            textEdit.Properties.Mask.MaskType = MaskType.Numeric;
        }

        /// <summary>
        /// Setzt für die Bearbeitung der Anzahl die Maske "f2"
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditAnzahlFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // No format string is set, only the format type.
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.EditMask = "f2";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
