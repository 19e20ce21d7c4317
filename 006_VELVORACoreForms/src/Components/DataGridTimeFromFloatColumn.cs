/*
 * Shows float cells as time text through GBTimeTextBox.formatTextToTime, in a 40 pixel column with
 * empty null text. An edit hands back the box's raw text.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridTimeFromFloatColumn : CustomDataGridColumnStyle
    {
        public DataGridTimeFromFloatColumn()
            : base(new GBTimeTextBox())
        {
            Width = 40;
            NullText = string.Empty;
        }

        protected override object getZellInhalt(CurrencyManager source, int rowNum)
        {
            object zelleninhalt = GetColumnValueAtRow(source, rowNum);

            string result = string.Empty;
            // Null and DBNull show as empty text. Any other value must be a boxed float for the
            // cast.
            if (zelleninhalt is not null && !(zelleninhalt is DBNull))
            {
                result = GBTimeTextBox.formatTextToTime((float)zelleninhalt);
            }

            return result;
        }

        protected override object GetControlValue()
        {
            // The text, not a float, goes back to the base.
            return ((GBTimeTextBox)edit).Text;
        }
    }
}
