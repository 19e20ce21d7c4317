using DevExpress.XtraEditors;

using VELVORA.Core.Forms.Initializer;

using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Bodenwert-Felder setzen
    /// Es wird eine Ausgabe von Euro pro Hektar formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditBodenwertHaFormatInitializer {
        /// <summary>
        /// Format für Bodenwert-Felder setzen
        /// Es wird eine Ausgabe von Euro pro Hektar formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="textEdit">TextEdit bzw Repository item für das Format gesetzt werden soll.</param>
        public TextEditBodenwertHaFormatInitializer(TextEdit textEdit) {
            // Shows e.g. "1.234,50 €/ha" under de-DE.
            textEdit.Properties.DisplayFormat.FormatString = "{0:C}/ha";
            textEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            textEdit.Properties.EditFormat.FormatString = "{0:C}/ha";
            textEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // Same helper as in TextEditBodenwertFormatInitializer. With group sizes [3] the mask
            // becomes "###,##0.00 $/ha".
            string format = GetCurrencyFormat(6);
            textEdit.Properties.Mask.EditMask = format + " $/ha";
            // Unlike the per-m² variant, UseMaskAsDisplayFormat is left unchanged, and only a
            // TextEdit is accepted.
            textEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            new TextEditSelectAllOnEnterInitializer(textEdit.Properties);
        }

        /// <summary>
        /// Copy of TextEditBodenwertFormatInitializer.GetCurrencyFormat; a change to one should be
        /// made in both.
        /// </summary>
        private string GetCurrencyFormat(int length) {
            List<string> groups = new List<string>();
            int[] sizes = NumberFormatInfo.CurrentInfo.CurrencyGroupSizes;
            int counter = 0;
            for (int i = 0; i < length;) {
                int index = Math.Min(counter, sizes.Length - 1);
                // An empty group-size array gives index -1, which falls back to groups of one
                // digit.
                int size = index > -1
                    ? sizes[index]
                    : 1;
                i += size;
                groups.Add(new string('#', size));
                counter++;
            }
            groups.Reverse();
            string temp = string.Join(",", groups.ToArray());
            return temp.Substring(0, temp.Length - 1) + "0." + new string('0', NumberFormatInfo.CurrentInfo.CurrencyDecimalDigits);
        }
    }
}
