using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Cancels edits of a memo editor that would make its text longer than maxLength.
    /// </summary>
    public class MemoEditMaxLengthInitializer
    {
        private readonly int maxLength;

        public MemoEditMaxLengthInitializer(MemoEdit memoEdit, int maxLength)
        {
            this.maxLength = maxLength;
            memoEdit.EditValueChanging += BookmarkTextMemoEdit_EditValueChanging;
        }

        private void BookmarkTextMemoEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // A null new value always passes.
            if (e.NewValue == null)
            {
                return;
            }
            // This measures the text after this change. Changes pass while that text is within
            // maxLength.
            if (e.NewValue.ToString().Length > maxLength)
            {
                e.Cancel = true;
                return;
            }
        }
    }
}
