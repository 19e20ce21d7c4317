using System.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// Where the search lookup with image draws, and the image it draws.
    /// </summary>
    public class SearchLookUpEditWithGlyphBaseViewInfo : ButtonEditViewInfo
    {
        public static readonly Size DefaultImageSize = new Size(16, 16);

        public Image Image { get; set; }
    }
}
