using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Flächenangaben setzen
    /// Es wird eine Ausgabe in Quadratmetern formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditFlächeQmFormatInitializer {
        /// <summary>
        /// Format für Flächenangaben setzen
        /// Es wird eine Ausgabe in Quadratmetern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditFlächeQmFormatInitializer(TextEdit textEdit, int nachkommastellen = 2) : this(textEdit.Properties, nachkommastellen) {
        }

        /// <summary>
        /// Format für Flächenangaben setzen
        /// Es wird eine Ausgabe in Quadratmetern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditFlächeQmFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem, int nachkommastellen = 2) {
            // "{0}" applies no number formatting; the mask below decides digits and decimals.
            repositoryItem.DisplayFormat.FormatString = "{0} m²";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} m²";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // The number of decimal places is taken from nachkommastellen: 1 gives ".0" and the
            // mask "###,###,###,##0.0 m²". Zero or a negative value gives whole square metres
            // only.
            string nachkommaformat = nachkommastellen > 0 ? ".".PadRight(nachkommastellen + 1, '0') : string.Empty;
            repositoryItem.Mask.EditMask = "###,###,###,##0" + nachkommaformat + " m²";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
