/*
 * Shows the controller's textual description of the selected date range in a date range editor by
 * writing it to the editor's NullText. This happens once at construction and again each time the
 * popup closes, followed by a repaint so the new text appears at once.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.ManagementCockpit.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DateRangeDisplayTextInitializer
    {
        private readonly DateRangeController controller;
        private readonly DateRangeControl dateRangeControl;

        public DateRangeDisplayTextInitializer(DateRangeControl dateRangeControl, DateRangeController controller)
        {
            this.dateRangeControl = dateRangeControl;
            this.controller = controller;
            SetDisplayText();
            this.dateRangeControl.Closed += (object sender, ClosedEventArgs e) =>
            {
                SetDisplayText();
            };
        }

        private void SetDisplayText()
        {
            dateRangeControl.Properties.NullText = controller.DisplayText;
            dateRangeControl.Refresh();
        }
    }
}
