using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The settings of the program's date editor; registered so that GBDateTimePicker editors get
    /// them.
    /// </summary>
    public class RepositoryItemGBDateTimePicker : RepositoryItemDateEdit
    {
        public const string EditorName = nameof(GBDateTimePicker);

        public static void RegisterGBDateTimePicker()
        {
            if (EditorRegistrationInfo.Default.Editors[EditorName] == null)
            {
                EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(GBDateTimePicker), typeof(RepositoryItemGBDateTimePicker)));
            }
        }

        public override string EditorTypeName => EditorName;

        /// <summary>
        /// Shows and takes the time of day besides the date.
        /// </summary>
        public void SetMaskForDateAndTime()
        {
            Mask.MaskType = MaskType.DateTimeAdvancingCaret;
            Mask.EditMask = "g";
            Mask.UseMaskAsDisplayFormat = true;
        }
    }
}
