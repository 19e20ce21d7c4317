using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The base of the program's forms.
    /// </summary>
    public class BaseForm : XtraForm
    {
        /// <summary>
        /// Sets the form up as a dialog shown with ShowDialog: no taskbar entry and no minimize
        /// box.
        /// </summary>
        protected void SetModal()
        {
            ShowInTaskbar = false;
            MinimizeBox = false;
        }
    }
}
