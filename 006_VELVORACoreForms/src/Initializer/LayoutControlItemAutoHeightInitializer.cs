/*
 * Keeps a layout item exactly as tall as the user control it holds. The constructor subscribes to
 * the control's SizeChanged event, and each size change re-pins the item's height and resizes the
 * layout control to its root group.
 */
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace VELVORA.Core.Forms.Initializer
{
    public class LayoutControlItemAutoHeightInitializer
    {
        private LayoutControlItem layoutControlItem;
        private LayoutControl layoutControl;
        private XtraUserControl control;


        public LayoutControlItemAutoHeightInitializer(LayoutControlItem layoutControlItem, XtraUserControl control, LayoutControl layoutControl)
        {
            this.layoutControlItem = layoutControlItem;
            this.layoutControl = layoutControl;
            this.control = control;

            this.control.SizeChanged += control_SizeChanged;
        }

        private void control_SizeChanged(object sender, System.EventArgs e)
        {
            ResizeControls();
        }

        private void ResizeControls()
        {
            ResizeControls(control.Height);
        }

        private void ResizeControls(int height)
        {
            // Custom constraints make the min and max sizes below take effect. Equal min and max
            // heights pin the item to the control's current height, and a width of 0 leaves the
            // width unconstrained.
            layoutControlItem.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem.ControlMaxSize = new Size(0, height);
            layoutControlItem.ControlMinSize = new Size(0, height);
            layoutControl.Size = layoutControl.Root.Size;
        }
    }
}
