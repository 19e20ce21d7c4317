/*
 * Colors the active tab header of each tabbed group in all layout controls found under a control.
 * The constructor collects the layout controls recursively and hooks each one's CustomDraw event,
 * whose handler sets the header back color as tabbed groups are drawn.
 */
using DevExpress.XtraLayout;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class LayoutControlColorizeTabBySelectionInitializer
    {
        /// <summary>
        /// Back color given to each active tab header; it is set again on every draw of a tabbed
        /// group.
        /// </summary>
        private readonly Color geobüroColor = Color.FromArgb(0, 164, 164);

        public LayoutControlColorizeTabBySelectionInitializer(Control control)
        {
            var layoutControls = GetLayoutControls(control, new List<LayoutControl>());
            foreach (var layoutControl in layoutControls)
            {
                // Removing first avoids a double subscription if the same control tree is passed
                // again.
                layoutControl.CustomDraw -= LayoutControl_CustomDraw;
                layoutControl.CustomDraw += LayoutControl_CustomDraw;
            }
        }

        private void LayoutControl_CustomDraw(object sender, ItemCustomDrawEventArgs e)
        {
            if (e.Item is TabbedGroup tabbedGroup)
            {
                ColorizeActiveHeader(tabbedGroup);
            }
        }

        private void ColorizeActiveHeader(TabbedGroup tabbedGroup)
        {
            tabbedGroup.AppearanceTabPage.HeaderActive.BackColor = geobüroColor;
        }

        /// <summary>
        /// Children are visited before the control itself, so nested layout controls come before
        /// their parents in the list. The list passed in is filled and then returned.
        /// </summary>
        private List<LayoutControl> GetLayoutControls(Control control, List<LayoutControl> layoutControls)
        {
            foreach (Control c in control.Controls)
            {
                GetLayoutControls(c, layoutControls);
            }
            if (control is LayoutControl layoutControl)
            {
                layoutControls.Add(layoutControl);
            }
            return layoutControls;
        }
    }
}
