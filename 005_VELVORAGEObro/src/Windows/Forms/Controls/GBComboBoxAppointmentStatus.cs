using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Fixed list of appointment states. Values are the integers of AppointmentStatus, and texts
    /// are localised through ml with the German text as fallback.
    /// </summary>
    public class GBComboBoxAppointmentStatus : GBComboBox
    {
        public GBComboBoxAppointmentStatus()
        {
            sqlActive = false;
            ShowIcons = false;
            // The order of these adds is the display order.
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(5757, "Frei"), (int)Core.Data.AppointmentStatus.Frei));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12313, "Zeitweise"), (int)Core.Data.AppointmentStatus.Zeitweise));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12314, "Gebucht"), (int)Core.Data.AppointmentStatus.Gebucht));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(4826, "Abwesend"), (int)Core.Data.AppointmentStatus.Abwesend));
            Items.Add(new BaseComboBox.ComboItem(ml.ml_string(12315, "Arbeiten an anderer Stelle"), (int)Core.Data.AppointmentStatus.Mobil));
        }
    }
}
