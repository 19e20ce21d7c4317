/*
 * Edits time values in a hosted GBTimeTextBox, formatted with the current culture's short time
 * pattern. The value written back is the box's DateTime property, not its text.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridTimeColumn : CustomDataGridColumnStyle
    {
        public DataGridTimeColumn() : base(new GBTimeTextBox())
        {
            Format = DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
        }

        protected override object GetControlValue()
        {
            return ((GBTimeTextBox)edit).DateTime;
        }
    }
}
