using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The button of the program's own forms.
    /// </summary>
    public class GBButton : DevExpress.XtraEditors.SimpleButton
    {
    }
}
