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

        /// <summary>
        /// Shows and takes the date with the abbreviated weekday in front, e.g. "Mo, 13.12.2026".
        /// </summary>
        public void SetMaskForAbbreviatedWeekdayCommaDate()
        {
            Mask.MaskType = MaskType.DateTimeAdvancingCaret;
            Mask.EditMask = "ddd, dd.MM.yyyy";
            Mask.UseMaskAsDisplayFormat = true;
        }

        /// <summary>
        /// The earliest date the editor offers (an editor's EditValue); anything but a date lifts the bound.
        /// </summary>
        public object MinDate
        {
            get => MinValue;
            set => MinValue = value is System.DateTime datum ? datum : System.DateTime.MinValue;
        }
    }
}
