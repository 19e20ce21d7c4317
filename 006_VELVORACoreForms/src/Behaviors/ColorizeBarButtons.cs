/*
 * Colors every BarButtonItem of a bar manager by a selection predicate. Selected items get the
 * static SelectionBackColor as background and all others get Color.Empty. The foreground is the
 * readable color derived from that background. The same colors go to the Normal, Hovered and
 * Pressed states. Coloring runs once in the constructor and again on each Recolor call, so a
 * change in selection takes effect only after Recolor.
 */
using DevExpress.Utils.Extensions;
using DevExpress.XtraBars;
using VELVORA.Core.Extensions;
using System;
using System.Drawing;
using System.Linq;

namespace VELVORA.Core.Forms.Behaviors
{
    public class ColorizeBarButtons
    {
        private readonly Func<BarItem, bool> isSelected;
        private readonly BarManager barManager;
        /// <summary>
        /// Shared by all instances; it must be set before construction, because the constructor
        /// colors the items right away.
        /// </summary>
        public static Color SelectionBackColor;

        public ColorizeBarButtons(BarManager barManager, Func<BarItem, bool> isSelected)
        {
            this.isSelected = isSelected;
            this.barManager = barManager;
            ColorizeBarButtonItemsBySelection();
        }

        public void Recolor()
        {
            ColorizeBarButtonItemsBySelection();
        }

        private void ColorizeBarButtonItemsBySelection()
        {
            barManager.Items.Where(o => o is BarButtonItem).Cast<BarButtonItem>().ForEach(item =>
            {
                ColorizeBarButtonItemBySelection(item);
            });
        }

        private void ColorizeBarButtonItemBySelection(BarButtonItem item)
        {
            var itemIsSelected = isSelected(item);

            // fontColor holds the background chosen by selection and backColor holds the readable
            // color derived from it; below they are applied as back color and fore color.
            var fontColor = GetBackColor(itemIsSelected);
            var backColor = GetForeColor(fontColor);

            SetForeColor(item, backColor);
            SetBackColor(item, fontColor);
        }

        private Color GetForeColor(Color backColor)
        {
            return backColor.GetReadableColor();
        }

        private Color GetBackColor(bool selected)
        {
            if (selected == false) return Color.Empty;

            return SelectionBackColor;
        }

        private void SetForeColor(BarButtonItem item, Color color)
        {
            item.ItemAppearance.Normal.ForeColor = color;
            item.ItemAppearance.Hovered.ForeColor = color;
            item.ItemAppearance.Pressed.ForeColor = color;
        }

        private void SetBackColor(BarButtonItem item, Color color)
        {
            item.ItemAppearance.Normal.BackColor = color;
            item.ItemAppearance.Hovered.BackColor = color;
            item.ItemAppearance.Pressed.BackColor = color;
        }
    }
}
