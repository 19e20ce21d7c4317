using DevExpress.XtraEditors;
using VELVORA.GEObüro.ManagementCockpit.Initializer;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    /// <summary>
    /// Shows the chosen period and opens the period picker. Closing the picker other than by
    /// confirming it restores the period it had when it opened.
    /// </summary>
    public class DateRangeControl : PopupContainerEdit
    {
        public DateRangeControl()
        {
            DateRangeController = new DateRangeController();
            new DateRangeInitializer(this, new DateRangePanel(DateRangeController));
            new DateRangeDisplayTextInitializer(this, DateRangeController);
            new RejectInitializer(DateRangeController, this);
        }

        public DateRangeController DateRangeController { get; }
    }
}
