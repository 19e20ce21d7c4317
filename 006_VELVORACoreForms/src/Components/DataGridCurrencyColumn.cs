/*
 * Defines a right-aligned currency column that is 80 wide and edits through a GBCurrencyTextBox.
 * It formats values with "c" and paints negative amounts in red. The sign test reads the current
 * culture's negative currency pattern to find where the sign sits in the formatted text.
 */
using VELVORA.Core.Forms.Controls;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridCurrencyColumn : DataGridTextBoxColumn
    {
        public DataGridCurrencyColumn() : this(new GBCurrencyTextBox()) { }
        public DataGridCurrencyColumn(GBCurrencyTextBox textBox) : base(textBox)
        {
            Format = "c";
            Width = 80;
            
            ((GBTextBox)this.edit).TextAlign = this.TextAlignment = HorizontalAlignment.Right;
        }

        protected override void OnBeforePaint(object row, ref Brush backBrush, ref Brush foreBrush, ref object val)
        {
            base.OnBeforePaint(row, ref backBrush, ref foreBrush, ref val);

            // Only a non-empty string is inspected, because the test reads its first character;
            // any other value keeps the brushes the base column chose.
            if (val is string && ((string)val).Length > 0)
            {
                bool negative = false;

                // Patterns that start with a parenthesis or a minus are detected: pattern 0 gives
                // "($12.50)" and pattern 1 gives "-$12.50", and both paint red. Patterns whose
                // sign does not come first, and any value not listed, leave negative false and the
                // colour unchanged.
                switch (NumberFormatInfo.CurrentInfo.CurrencyNegativePattern)
                {
                    case 0:  // ($n)
                    case 4:  // (n$)
                    case 14: // (n $)
                    case 15: // ($ n)
                        negative = ((string)val)[0] == '(';
                        break;
                    case 1:  // -$n
                    case 5:  // -n$
                    case 8:  // -n $
                    case 9:  // -$ n
                        negative = ((string)val)[0] == '-';
                        break;
                    case 2:  // $-n
                    case 3:  // $n-
                    case 6:  // n-$
                    case 7:  // n$-
                    case 10: // n $-
                    case 11: // $ n-
                    case 12: // $ -n
                    case 13: // n- $
                        break;
                }

                if (negative)
                    foreBrush = Brushes.Red;
            }
        }
    }
}
