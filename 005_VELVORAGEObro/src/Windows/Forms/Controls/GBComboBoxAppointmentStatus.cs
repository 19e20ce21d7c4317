using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Fixed list of appointment states. Values are the integers of the scheduler's
    /// AppointmentStatusType, and texts are localised through ml with the German text as fallback.
    /// </summary>
    public class GBComboBoxAppointmentStatus : GBComboBox
    {
        public GBComboBoxAppointmentStatus()
        {
            sqlActive = false;
            ShowIcons = false;
            // The order of these adds is the display order.
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(5757, "Frei"), (int)DevExpress.XtraScheduler.AppointmentStatusType.Free));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12313, "Zeitweise"), (int)DevExpress.XtraScheduler.AppointmentStatusType.Tentative));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12314, "Gebucht"), (int)DevExpress.XtraScheduler.AppointmentStatusType.Busy));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(4826, "Abwesend"), (int)DevExpress.XtraScheduler.AppointmentStatusType.OutOfOffice));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12315, "Arbeiten an anderer Stelle"), (int)DevExpress.XtraScheduler.AppointmentStatusType.WorkingElsewhere));
        }
    }
}
