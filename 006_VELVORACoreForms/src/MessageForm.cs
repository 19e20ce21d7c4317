/*
 * OK/Cancel dialog whose Message property reads and writes the text of its single label.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public partial class MessageForm : OkCancelFormOld
    {
        public string Message { get { return labelMessage.Text; } set { labelMessage.Text = value; } }

        public MessageForm()
        {
            InitializeComponent();
        }
    }
}
