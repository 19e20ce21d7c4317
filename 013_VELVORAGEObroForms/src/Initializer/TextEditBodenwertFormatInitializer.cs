using DevExpress.XtraEditors;

using VELVORA.Core.Forms.Initializer;

using System;
using System.Collections.Generic;
using System.Globalization;

namespace VELVORA.GEObüro.Forms.Initializer {
    /// <summary>
    /// Format für Bodenwert-Felder setzen
    /// Es wird eine Ausgabe von Euro pro Quadratmeter formatiert.
    /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
    /// </summary>
    public class TextEditBodenwertFormatInitializer {
        public TextEditBodenwertFormatInitializer(TextEdit textEdit) : this(textEdit.Properties) {
        }

        /// <summary>
        /// Format für Bodenwert-Felder setzen
        /// Es wird eine Ausgabe von Euro pro Quadratmeter formatiert.
        /// Dabei wird der Mode der Maske zusätzlich auf "Numeric" gesetzt.
        /// </summary>
        /// <param name="repositoryItem">RepositoryItem für das Format gesetzt werden soll.</param>
        public TextEditBodenwertFormatInitializer(DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem) {
            // "C" uses the current culture's currency, e.g. 1234.5 shows as "1.234,50 €/m²" under
            // de-DE.
            repositoryItem.DisplayFormat.FormatString = "{0:C}/m²";
            repositoryItem.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            repositoryItem.EditFormat.FormatString = "{0:C}/m²";
            repositoryItem.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            // With 6 and currency group sizes [3], GetCurrencyFormat returns "###,##0.00", so the
            // mask becomes "###,##0.00 $/m²".
            string format = GetCurrencyFormat(6);
            repositoryItem.Mask.EditMask = format + " $/m²";
            repositoryItem.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            // Because of this, the mask rather than DisplayFormat decides the text shown while not
            // editing.
            repositoryItem.Mask.UseMaskAsDisplayFormat = true;
            new TextEditSelectAllOnEnterInitializer(repositoryItem);
        }

        /// <summary>
        /// Builds integer groups from the current culture's currency group sizes until at least the
        /// given number of digits is covered, with the last size repeating. The final '#' becomes
        /// '0' so that at least one digit always shows. Example for sizes [3,2] and length 6:
        /// "##,##,##0.00", which has 7 digits because the last group is not cut.
        /// </summary>
        private string GetCurrencyFormat(int length) {
            List<string> groups = new List<string>();
            int[] sizes = NumberFormatInfo.CurrentInfo.CurrencyGroupSizes;
            int counter = 0;
            for (int i = 0; i < length;) {
                int index = Math.Min(counter, sizes.Length - 1);
                // An empty group-size array gives index -1, so groups of one digit are used.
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
