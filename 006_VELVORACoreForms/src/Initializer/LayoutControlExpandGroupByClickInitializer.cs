/*
 * Toggles a layout group's expanded state when the user single-clicks its caption.
 */
using DevExpress.XtraLayout;
using System.Windows.Forms;
using DevExpress.XtraLayout.HitInfo;

namespace VELVORA.Core.Forms.Initializer
{
    public class LayoutControlExpandGroupByClickInitializer
    {
        public LayoutControlExpandGroupByClickInitializer(LayoutControl layoutControl)
        {
            layoutControl.MouseClick += layoutControl_MouseClick;
        }

        private void layoutControl_MouseClick(object sender, MouseEventArgs e)
        {
            var info = ((LayoutControl)sender).CalcHitInfo(e.Location);
            // Only single clicks on layout items count; double clicks are ignored.
            if (info.HitType != LayoutItemHitTest.Item || e.Clicks != 1)
            {
                return;
            }

            if (info.Item is LayoutGroup group)
            {
                // Clicks on the group's own expand button are left to the button itself.
                if (group.ViewInfo.BorderInfo.ButtonBounds.Contains(e.Location))
                {
                    return;
                }
                if (group.ViewInfo.BorderInfo.CaptionBounds.Contains(e.Location))
                {
                    group.Expanded = !group.Expanded;
                }
            }
        }
    }
}
