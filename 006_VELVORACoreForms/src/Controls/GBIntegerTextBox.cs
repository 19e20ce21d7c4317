using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A text box for whole numbers.
    /// </summary>
    public class GBIntegerTextBox : GBTextBox
    {
        public GBIntegerTextBox()
            : base("System.Int32", 10)
        {
        }

        public GBIntegerTextBox(string name)
            : base(name, "System.Int32", 10)
        {
        }

        /// <summary>
        /// The number shown; empty text reads as 0, as with GBCurrencyTextBox.Value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            set { ((Control)this).Text = value.ToString(); }
            get
            {
                TextBox txt = this;
                if (txt.Text.Length == 0)
                    return 0;
                string zahl = txt.Text;
                if (!string.IsNullOrEmpty(PostText))
                    zahl = zahl.Replace(PostText, "");
                return int.Parse(zahl);
            }
        }
    }
}
