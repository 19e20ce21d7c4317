/*
 * Sizes the hosting form so the layout control fits at its best-fit minimum size, keeping the
 * form's margins around it. The form's minimum and maximum size are locked according to the resize
 * mode. Sizing first happens on the form's Shown event, which is hooked on the control's first
 * VisibleChanged. Later, each expand or collapse of a layout group resizes the form again.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class FormSizeInitializer {
        private readonly FormResizeMode allowResizing;
        private readonly Control control;
        private readonly LayoutControl layoutControl;
        /// <summary>
        /// In WinForms a zero Size for MinimumSize or MaximumSize means no limit.
        /// </summary>
        private readonly Size zeroSize = new Size(0, 0);

        public FormSizeInitializer(Control control, LayoutControl layoutControl, FormResizeMode allowResizing = FormResizeMode.None) {
            this.control = control;
            this.layoutControl = layoutControl;
            this.allowResizing = allowResizing;
            SetSizeWhenLayoutItemsAreHidden(control, layoutControl);
            layoutControl.GroupExpandChanged += LayoutControl_GroupExpandChanged;
        }

        private void SetSizeWhenLayoutItemsAreHidden(Control control, LayoutControl layoutControl) {
            control.VisibleChanged += Control_VisibleChanged;
        }

        private void Control_VisibleChanged(object sender, EventArgs e) {
            // The handler removes itself, so Shown is hooked only once even if visibility changes
            // again.
            control.VisibleChanged -= Control_VisibleChanged;
            // FindForm() must return a form by the time the control first changes visibility.
            control.FindForm().Shown += (_, __) => {
                SetSize(control, layoutControl, allowResizing);
            };
        }

        private void LayoutControl_GroupExpandChanged(object sender, LayoutGroupEventArgs e) {
            FormResizeMode m = GetResizeMode(e);
            SetSize(control, layoutControl, m);
        }

        private FormResizeMode GetResizeMode(LayoutGroupEventArgs e) {
            // An expanded group locks the form to its computed size, while a collapsed group
            // allows the configured resize mode.
            if (e.Group.Expanded) {
                return FormResizeMode.None;
            }
            return allowResizing;
        }

        private void SetSize(Control control, LayoutControl layoutControl, FormResizeMode allowResizing) {
            var f = control.FindForm();
            var s = GetBestFormSize(layoutControl, f);
            f.Size = s;
            f.MaximumSize = GetMaximumSize(f.Size, allowResizing);
            // The minimum is the computed best size, so the user can never shrink the form below
            // what the layout needs.
            f.MinimumSize = s;
        }

        private Size GetBestFormSize(LayoutControl layoutControl, Form form) {
            var l = layoutControl.Parent;
            var lc = layoutControl.Location;
            // The layout control's top-left is converted through screen coordinates into the
            // form's client coordinates, giving its left and top offset.
            var loc = form.PointToClient(l.PointToScreen(lc));
            var lcBottomRight = new Point(lc.X + layoutControl.Width, lc.Y + layoutControl.Height);
            var locBottomRight = form.PointToClient(l.PointToScreen(lcBottomRight));
            var xdiff = loc.X;
            var ydiff = loc.Y;
            // dw and dh are the form's outer size minus the layout control's bottom-right client
            // position. For example, an 800-wide form with the layout ending at x 780 gives dw 20.
            var dw = form.Width - locBottomRight.X;
            var dh = form.Height - locBottomRight.Y;
            // Old limits are cleared first so BestFit and the later Size assignment are not held
            // back by the previous lock.
            form.MinimumSize = zeroSize;
            form.MaximumSize = zeroSize;
            layoutControl.BestFit();
            var m = layoutControl.Root.MinSize;
            // For example, a root MinSize of 400x300 with an offset of (10,10), dw 26 and dh 49
            // gives a form size of 436x359.
            return new Size(m.Width + xdiff + dw, m.Height + ydiff + dh);
        }

        private Size GetMaximumSize(Size size, FormResizeMode resizeMode) {
            switch (resizeMode) {
                case FormResizeMode.Horizontal:
                    // An int.MaxValue width leaves the width unbounded while the height stays
                    // fixed. Vertical does the opposite.
                    return new Size(int.MaxValue, size.Height);
                case FormResizeMode.Vertical:
                    return new Size(size.Width, int.MaxValue);
                case FormResizeMode.Full:
                    return zeroSize;
                default:
                    return size;
            }
        }
    }
}
