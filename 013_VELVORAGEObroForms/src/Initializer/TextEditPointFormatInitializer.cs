using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Punktdarstellung im Drucck (1/72 Zoll)
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditPointFormatInitializer {
        /// <summary>
        /// Format für Punktdarstellung im Drucck (1/72 Zoll)
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditPointFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
        }

        /// <summary>
        /// Format für Punktdarstellung im Drucck (1/72 Zoll)
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditPointFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "{0}" applies no number formatting; the mask below decides the digits shown.
            repositoryItem.DisplayFormat.FormatString = "{0} pt";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} pt";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // Whole points only, with no group separator and no '0' placeholder.
            repositoryItem.Mask.EditMask = "### pt";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
