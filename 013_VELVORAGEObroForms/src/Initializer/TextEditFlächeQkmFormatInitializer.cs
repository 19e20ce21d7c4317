using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Flächenangaben setzen
    /// Es wird eine Ausgabe in Quadratkilometern formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditFlächeQkmFormatInitializer {
        /// <summary>
        /// Format für Flächenangaben setzen
        /// Es wird eine Ausgabe in Quadratkilometern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditFlächeQkmFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
        }

        /// <summary>
        /// Format für Flächenangaben setzen
        /// Es wird eine Ausgabe in Quadratkilometern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditFlächeQkmFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "{0}" applies no number formatting; the mask below decides digits and decimals.
            repositoryItem.DisplayFormat.FormatString = "{0} km²";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} km²";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // Always two decimals, with no parameter as in the ha and m² variants; e.g. 1234.5
            // shows as "1.234,50 km²" under de-DE.
            repositoryItem.Mask.EditMask = "###,###,###,##0.00 km²";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
