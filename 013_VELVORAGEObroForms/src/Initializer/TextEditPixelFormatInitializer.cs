using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Pixeldarstellung setzen
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditPixelFormatInitializer {
        /// <summary>
        /// Format für Pixeldarstellung setzen
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditPixelFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
        }

        /// <summary>
        /// Format für Pixeldarstellung setzen
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditPixelFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "{0}" applies no number formatting; the mask below decides the digits shown.
            repositoryItem.DisplayFormat.FormatString = "{0} px";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} px";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // Whole numbers only, with no group separator and no '0' placeholder.
            repositoryItem.Mask.EditMask = "### px";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
