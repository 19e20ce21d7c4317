// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemDateEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemDateEdit : RepositoryItemPopupBase {
    public bool ShowWeekNumbers { get; set; }
    public DevExpress.XtraEditors.VistaCalendarViewStyle VistaCalendarViewStyle { get; set; }
    public bool ShowToday { get; set; } = true;
    public object NullDate { get; set; }
    /// <summary>The earliest and latest date the editor offers; kept as set.</summary>
    public DateTime MinValue { get; set; }
    public DateTime MaxValue { get; set; }
    public CalendarView CalendarView { get; set; }
    public DefaultBoolean VistaEditTime { get; set; }
    public DefaultBoolean CalendarTimeEditing { get; set; }
    public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }
    protected override BaseEdit CreateEditorCore() => new DateEdit();
    public event EventHandler TodayClick;
    /// <summary>The settings of the time editor in the calendar.</summary>
    public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
}
