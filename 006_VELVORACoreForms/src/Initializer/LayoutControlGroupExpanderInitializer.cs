/*
 * Expands or collapses a layout group when its caption is clicked. MouseDown remembers the group
 * under the caption in a field, and MouseUp toggles that group and clears the field, so a toggle
 * needs a press on the caption followed by a release.
 */
using DevExpress.XtraLayout;
using System.Windows.Forms;
using DevExpress.XtraLayout.HitInfo;

namespace VELVORA.Core.Forms.Initializer
{
    public class LayoutControlGroupExpanderInitializer
    {
        private readonly LayoutControl layoutControl;
        private LayoutGroup group;

        public LayoutControlGroupExpanderInitializer(LayoutControl layoutControl)
        {
            this.layoutControl = layoutControl;
            this.layoutControl.MouseUp += LayoutControl_MouseUp;
            this.layoutControl.MouseDown += LayoutControl_MouseDown;
        }

        private void LayoutControl_MouseDown(object sender, MouseEventArgs e)
        {
            var info = layoutControl.CalcHitInfo(e.Location);

            // Clicks on the expand button are left to the button itself; double clicks and hits
            // outside layout items are ignored.
            if (info.HitType != LayoutItemHitTest.Item || e.Clicks != 1 || info.IsExpandButton)
            {
                return;
            }

            group = info.Item is LayoutGroup innerGroup && CanExpand(e, innerGroup)
                ? innerGroup
                : null;
        }

        /// <summary>
        /// True only when the point is inside the caption and the group shows an expand button, so
        /// a group without the button cannot be toggled here.
        /// </summary>
        private bool CanExpand(MouseEventArgs e, LayoutGroup group) =>
            group?.ViewInfo.BorderInfo.CaptionBounds.Contains(e.Location) == true
            ? group.ExpandButtonVisible
            : false;

        private void LayoutControl_MouseUp(object sender, MouseEventArgs e)
        {
            // The release point is not checked, so releasing outside the caption still toggles the
            // group.
            if (group != null)
            {
                group.Expanded = !group.Expanded;
                group = null;
            }
        }
    }
}
