using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box for a Guid (bound through Value): empty for none; text that is no Guid gives none.
    /// </summary>
    public class GBGuidTextBox : TextBox
    {
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get => Guid.TryParse(Text, out Guid guid) ? (object)guid : DBNull.Value;
            set => Text = value is Guid guid ? guid.ToString("D") : "";
        }
    }
}
