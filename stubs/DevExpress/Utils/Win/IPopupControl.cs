// Stand-in for DevExpress (DevExpress.Utils.Win.IPopupControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Win;

public interface IPopupControl {
    Control PopupWindow { get; }
    void ClosePopup();
}
