/*
 * Gives a popup edit cancel behavior for its date range. The DateRangeController stores its state
 * as the popup is about to open, and any close other than Normal rolls back to that state through
 * Reject. Refresh then redraws the edit with the resulting values.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#endregion

internal class RejectInitializer
{
    private readonly DateRangeController dateRangeController;
    private readonly PopupContainerEdit popupContainerEdit;

    public RejectInitializer(DateRangeController dateRangeController, PopupContainerEdit popupContainerEdit)
    {
        this.dateRangeController = dateRangeController;
        this.popupContainerEdit = popupContainerEdit;
        popupContainerEdit.QueryPopUp += (_, _) => { this.dateRangeController.Store(); };
        popupContainerEdit.Closed += (_, e) =>
        {
            if (e.CloseMode != PopupCloseMode.Normal) this.dateRangeController.Reject();
            popupContainerEdit.Refresh();
        };
    }
}
