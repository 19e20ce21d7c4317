/*
 * A DevExpress panel that, outside design mode, starts transparent and borderless, so it groups
 * child controls without drawing its own background or frame.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace VELVORA.Core.Forms
{
    public class GBPanel : PanelControl
    {
        public GBPanel()
        {
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                this.BackColor = Color.Transparent;
                this.BorderStyle = BorderStyles.NoBorder;
            }
        }
    }

}
