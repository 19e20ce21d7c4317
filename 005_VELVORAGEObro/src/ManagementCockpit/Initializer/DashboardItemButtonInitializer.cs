/*
 * Attaches hover overlays to chart dashboard items. Whenever a control is added to the given
 * container, the added control's subtree is walked recursively. Every control whose direct parent
 * is a ChartDashboardItemViewer gets an AutoVisibilityControlInitializer built with the shared
 * factory. The initializers are not stored; their event subscriptions on the found controls keep
 * them alive.
 */
using DevExpress.DashboardWin.Native;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DashboardItemButtonInitializer
    {
        private readonly Func<Control> createControl;

        public DashboardItemButtonInitializer(Control control, Func<Control> createControl)
        {
            this.createControl = createControl;
            control.ControlAdded += (object sender, ControlEventArgs e) => 
            {
                // Only the descendants of the added control are searched, not the added control
                // itself.
                Init(e.Control.Controls);
            };
        }
        private void Init(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                if (IsDestControl(c))
                {
                    new AutoVisibilityControlInitializer(c, createControl);
                }
                Init(c.Controls);
            }
        }
        private bool IsDestControl(Control control)
        {
            return control.Parent is ChartDashboardItemViewer;
        }
    }
}
