/*
 * Defines a DevExpress bar button whose constructors set only its caption and, optionally, its
 * index into the bar's image list.
 */
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Components {
    public class ControlMenuItem:BarButtonItem {
        public ControlMenuItem(string itemName) {
            Caption = itemName;
        }

        public ControlMenuItem(string itemName, int imageIndex) {
            Caption=itemName;
            ImageIndex=imageIndex;
        }
    }
}
