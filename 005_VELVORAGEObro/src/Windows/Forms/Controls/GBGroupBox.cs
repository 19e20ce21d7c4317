/*
 * A DevExpress GroupControl shown in the toolbox; its constructor only reads a design-mode flag.
 */
using DevExpress.XtraEditors;
using System.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    [ToolboxItem(true)]
    public class GBGroupBox : GroupControl {

        public GBGroupBox()
        {
            _ = System.Windows.Forms.Designer.DesignMode;
        }
    }
}
