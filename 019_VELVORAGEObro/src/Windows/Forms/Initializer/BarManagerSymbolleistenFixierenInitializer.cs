/*
 * Adds a "Symbolleisten fixieren" check item to the toolbar context menu of a DevExpress
 * BarManager, and uses it to switch the drag border on or off for every bar whose name is not in
 * the ignore list. Nothing stores the fixed state; IsFixed works it out each time from the bars'
 * DrawDragBorder flags. The context menu item, toolbars the user creates later and the click
 * handler all rely on that one check. Bars named in the ignore list are never read or changed.
 */
using System.Linq;
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class BarManagerSymbolleistenFixierenInitializer
    {
        private readonly BarManager barManager;
        private readonly string[] barNamesToIgnore;

        public BarManagerSymbolleistenFixierenInitializer(BarManager barManager, params string[] barNamesToIgnore)
        {
            this.barManager = barManager;
            this.barNamesToIgnore = barNamesToIgnore;
            this.barManager.CreateToolbar += BarManagerOnCreateToolbar;
            barManager.ShowToolbarsContextMenu += (sender, e) =>
            {
                if (ShouldAddFixierenItemLink())
                {
                    // A new check item is built each time the menu opens, and its checked state
                    // shows IsFixed at that moment.
                    var barItem = new BarCheckItem(barManager, IsFixed());
                    barItem.Caption = "Symbolleisten fixieren";
                    barItem.ItemClick += BarItemOnItemClick;
                    e.ItemLinks.Add(barItem);
                }
            };
        }

        private bool ShouldAddFixierenItemLink()
        {
            // The item is left out while the highlighted link belongs to an edit item.
            return !(barManager.HighlightedLink is BarEditItemLink);
        }

        private bool IsFixed()
        {
            // The bars count as fixed as soon as any one non-ignored bar has no drag border; with
            // no such bars the result is false.
            return barManager.Bars.Any(b => !barNamesToIgnore.Contains(b.BarName) && !b.OptionsBar.DrawDragBorder);
        }

        private void BarManagerOnCreateToolbar(object sender, CreateToolbarEventArgs e)
        {
            // A toolbar created at runtime takes the current state, so a fixed layout stays fixed.
            e.Bar.OptionsBar.DrawDragBorder = !IsFixed();
        }

        private void BarItemOnItemClick(object sender, ItemClickEventArgs e)
        {
            // The negated Checked value becomes the DrawDragBorder value, so Checked true removes
            // the drag borders and Checked false restores them.
            var isFixed = !((BarCheckItem)e.Item).Checked;
            foreach (var b in barManager.Bars.Where(b => !barNamesToIgnore.Contains(b.BarName)))
            {
                b.OptionsBar.DrawDragBorder = isFixed;
            }
        }
    }
}
