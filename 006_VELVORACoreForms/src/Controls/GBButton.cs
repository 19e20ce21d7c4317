using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The button of the program's own forms.
    /// </summary>
    public class GBButton : DevExpress.XtraEditors.SimpleButton
    {
        /// <summary>
        /// The text of the button's tool tip.
        /// </summary>
        [DefaultValue(null)]
        public string ToolTipText
        {
            get => ToolTip;
            set => ToolTip = value;
        }

        /// <summary>
        /// An '&amp;' in the text marks the key that presses the button with Alt; false shows it as it is.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoShortCut
        {
            get => UseMnemonic;
            set => UseMnemonic = value;
        }
    }
}
