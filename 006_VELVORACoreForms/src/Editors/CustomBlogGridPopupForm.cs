using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// The drop-down form of the program's search lookups.
    /// </summary>
    public class CustomBlogGridPopupForm : PopupSearchLookUpEditForm
    {
        public CustomBlogGridPopupForm(GridLookUpEditBase ownerEdit)
            : base(ownerEdit)
        {
        }
    }
}
