/*
 * Shows a control created on demand over a host control while the mouse is on the host, and
 * removes it when the mouse leaves or the control loses focus. Entering the host unhooks
 * MouseEnter, creates the control through the factory if none exists and wires the leave and focus
 * handlers. Hiding unhooks those handlers, disposes the control, clears the field and hooks
 * MouseEnter again. The MouseEnter subscription is always removed before it is re-added, so it
 * never doubles.
 */
using DevExpress.XtraEditors;
using VELVORA.Core;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    public class AutoVisibilityControlInitializer
    {
        private readonly Func<Control> CreateControl;
        private readonly Control parent;
        /// <summary>
        /// Null while nothing is shown; it is set only in parent_MouseEnter.
        /// </summary>
        private Control control;
        private const int offset = 5;

        public AutoVisibilityControlInitializer(Control parent, Func<Control> createControl)
        {
            CreateControl = createControl;
            this.parent = parent;

            this.parent.MouseEnter += parent_MouseEnter;
        }

        /// <summary>
        /// Returns the host's container, because parent.Bounds is expressed in that container's
        /// client coordinates.
        /// </summary>
        private Control GetParent()
        {
            if (parent is DevExpress.XtraCharts.ChartControl)
                return parent.Parent;

            var g = parent as DevExpress.XtraGauges.Win.GaugeControl;
            if (g != null)
                return parent.Parent;
            return parent.Parent;
        }

        void parent_MouseLeave(object sender, EventArgs e)
        {
            LogWriter.Trace(Logger, this);

            // Moving the mouse from the host onto the overlay raises the host's MouseLeave even
            // though the cursor is still over the host. Converting the cursor into the container's
            // coordinates and testing it against the host's bounds keeps the overlay open in that
            // case.
            var p = GetParent().PointToClient(Cursor.Position);
            if (parent.Bounds.Contains(p))
                return;

            RemoveEvents();
            MakeUnVisible();
        }

        /// <summary>
        /// Must run before MakeUnVisible, which sets control to null.
        /// </summary>
        private void RemoveEvents()
        {
            parent.MouseLeave -= parent_MouseLeave;
            control.MouseLeave -= parent_MouseLeave;
            control.LostFocus -= control_LostFocus;
        }

        private void MakeUnVisible()
        {
            LogWriter.Trace(Logger, this);
            // The control may already have been disposed along with its host; in that case only
            // the references are reset.
            if (!control.IsDisposed)
            {
                control.Hide();
                if (control.Parent != null)
                    control.Parent.Controls.Remove(control);
                control.Dispose();
            }

            control = null;
            parent.MouseEnter -= parent_MouseEnter;
            parent.MouseEnter += parent_MouseEnter;
        }

        void parent_MouseEnter(object sender, EventArgs e)
        {
            LogWriter.Trace(Logger, this);

            this.parent.MouseEnter -= parent_MouseEnter;

            if (control == null)
            {
                var targetControl = (Control)sender;

                // The overlay is added to the control that raised the event, placed 5 pixels from
                // its top-left corner and kept in front. Its Tag points back to that control.
                control = CreateControl();
                targetControl.Controls.Add(control);
                control.Tag = targetControl;
                control.Location = new Point(offset, offset);
                control.BringToFront();


                control.LostFocus += control_LostFocus;
                control.MouseLeave += parent_MouseLeave;
                // Unsubscribing before subscribing keeps a single parent MouseLeave handler even
                // if this path runs again.
                parent.MouseLeave -= parent_MouseLeave;
                parent.MouseLeave += parent_MouseLeave;
            }
        }

        void control_LostFocus(object sender, EventArgs e)
        {
            RemoveEvents();
            MakeUnVisible();
        }

        static NLog.Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
