using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The base of the program's forms.
    /// </summary>
    public class BaseForm : XtraForm
    {
        private int updateCount;

        /// <summary>
        /// Holds the layout back until the matching EndUpdate; calls may nest.
        /// </summary>
        public void BeginUpdate()
        {
            updateCount++;
            SuspendLayout();
        }

        /// <summary>
        /// Ends one BeginUpdate; an EndUpdate without a BeginUpdate does nothing.
        /// </summary>
        public void EndUpdate()
        {
            if (updateCount == 0)
                return;

            updateCount--;
            ResumeLayout();
        }

        public bool IsUpdating()
        {
            return updateCount > 0;
        }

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
