using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Längeangaben setzen
    /// Es wird eine Ausgabe in Metern formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditLängeFormatInitializer {
        /// <summary>
        /// Format für Längeangaben setzen
        /// Es wird eine Ausgabe in Metern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditLängeFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
            // Repeats the Numeric type that the chained constructor already set.
            textEdit.Properties.Mask.MaskType = MaskType.Numeric;
        }

        /// <summary>
        /// Format für Längeangaben setzen
        /// Es wird eine Ausgabe in Metern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditLängeFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "{0}" applies no number formatting; the mask below decides digits and decimals.
            repositoryItem.DisplayFormat.FormatString = "{0} m";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} m";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // Always two decimals, e.g. 12.5 shows as "12,50 m" under de-DE.
            repositoryItem.Mask.EditMask = "###,###,###,##0.00 m";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
