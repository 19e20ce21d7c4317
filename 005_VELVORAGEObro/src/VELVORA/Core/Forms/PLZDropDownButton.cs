using System.Windows.Forms;
using DevExpress.XtraBars;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The button that checks the postcode of an address (its Click). Its menu switches the automatic check on
    /// and off (AutomatikAktiv), which the address form reads when the postcode or place is entered.
    /// </summary>
    public class PLZDropDownButton : SettingsDropDownButton
    {
        public PLZDropDownButton()
        {
            if (Designer.DesignMode)
                return;
            PopupMenu menu = (PopupMenu)DropDownControl;
            BarCheckItem automatik = new BarCheckItem { Caption = "Postleitzahl automatisch prüfen" };
            automatik.ItemClick += (_, __) => AutomatikAktiv = !AutomatikAktiv;
            menu.AddItem(automatik);
            // After the base has checked its items by the image index, this item shows the automatic check.
            menu.BeforePopup += (_, __) => automatik.Checked = AutomatikAktiv;
        }

        /// <summary>
        /// The postcode is checked on its own whenever it or the place is entered.
        /// </summary>
        public bool AutomatikAktiv { get; set; }
    }
}
