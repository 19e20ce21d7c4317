using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;

using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Längeangaben setzen
    /// Es wird eine Ausgabe in Kilometern formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditLängeKmFormatInitializer {
        /// <summary>
        /// Format für Längeangaben setzen
        /// Es wird eine Ausgabe in Kilometern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit für das Format gesetzt werden soll.</param>
        public TextEditLängeKmFormatInitializer(TextEdit textEdit, int nachkommastellen = 2) : this(textEdit.Properties, nachkommastellen) {
            // Repeats the Numeric type that the chained constructor already set.
            textEdit.Properties.Mask.MaskType = MaskType.Numeric;
        }

        /// <summary>
        /// Format für Längeangaben setzen
        /// Es wird eine Ausgabe in Kilometern formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditLängeKmFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem, int nachkommastellen = 2) {
            // "{0}" applies no number formatting; the mask below decides digits and decimals.
            repositoryItem.DisplayFormat.FormatString = "{0} km";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0} km";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // The number of decimal places is taken from nachkommastellen: 2 gives ".00" and the
            // mask "###,###,###,##0.00 km". Zero or a negative value gives whole kilometres only.
            string nachkommaformat = nachkommastellen > 0 ? ".".PadRight(nachkommastellen + 1, '0') : string.Empty;
            repositoryItem.Mask.EditMask = "###,###,###,##0" + nachkommaformat + " km";
            repositoryItem.Mask.MaskType = MaskType.Numeric;
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }
    }
}
