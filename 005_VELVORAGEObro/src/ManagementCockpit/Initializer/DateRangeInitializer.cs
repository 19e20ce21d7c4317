/*
 * Turns a date range panel into the drop-down of a date range editor. The panel is placed in a
 * popup container sized to the panel's current size, and neither may shrink below that size.
 * Docking lets the panel fill the container, and the editor's text box is hidden so ranges are
 * chosen only in the popup.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.ManagementCockpit.Forms;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DateRangeInitializer
    {
        public DateRangeInitializer(DateRangeControl dateRangeControl, DateRangePanel dateRangePanel)
        {
            var popupContainer = new PopupContainerControl();
            dateRangePanel.Dock = DockStyle.Fill;
            popupContainer.Size = dateRangePanel.Size;
            popupContainer.MinimumSize = dateRangePanel.Size;
            dateRangePanel.MinimumSize = dateRangePanel.Size;
            popupContainer.Controls.Add(dateRangePanel);
            dateRangeControl.Properties.PopupControl = popupContainer;
            dateRangeControl.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }
    }
}
