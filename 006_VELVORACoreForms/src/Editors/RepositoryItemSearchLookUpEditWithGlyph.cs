using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors
{
    /// <summary>
    /// The settings of the search lookup that shows an image for its value; GetImageByValue asks
    /// for the image.
    /// </summary>
    public class RepositoryItemSearchLookUpEditWithGlyph : RepositoryItemSearchLookUpEdit
    {
        public const string EditorName = "SearchLookUpEditWithGlyph";

        public static void RegisterSearchLookUpEditWithGlyph()
        {
            if (EditorRegistrationInfo.Default.Editors[EditorName] == null)
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(SearchLookUpEditWithGlyph), typeof(RepositoryItemSearchLookUpEditWithGlyph)));
            }
        }

        public override string EditorTypeName => EditorName;

        public event ImageByValueEventHandler GetImageByValue;
    }
}
