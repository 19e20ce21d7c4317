/*
 * Adds a "Symbolleisten fixieren" check entry to the bar manager's toolbar context menu and keeps
 * the drag borders of all bars not named in the ignore list in line with it. The entry is shown
 * checked when IsFixed finds at least one such bar without a drag border. Clicking it sets every
 * such bar's border to the negation of the item's Checked state as read in the handler, and
 * toolbars created later take over the current state.
 */
using DevExpress.XtraBars;
using System;
using System.Linq;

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
					BarCheckItem item = new BarCheckItem(barManager, this.IsFixed());
					item.Caption = "Symbolleisten fixieren";
					item.ItemClick += BarItemOnItemClick;
					e.ItemLinks.Add(item);
				}
			};
		}


		/// <summary>
		/// The entry is left out while an edit item's link is highlighted.
		/// </summary>
		private bool ShouldAddFixierenItemLink()
		{
			return !(barManager.HighlightedLink is BarEditItemLink);
		}

		private bool IsFixed()
		{
			return barManager.Bars.Any(b => !barNamesToIgnore.Contains(b.BarName) && !b.OptionsBar.DrawDragBorder);
		}

		private void BarManagerOnCreateToolbar(object sender, CreateToolbarEventArgs e)
		{
			e.Bar.OptionsBar.DrawDragBorder = !this.IsFixed();
		}

		private void BarItemOnItemClick(object sender, ItemClickEventArgs e)
		{
			bool fixieren = !((BarCheckItem)e.Item).Checked;
			foreach (Bar bar in barManager.Bars.Where(b => !barNamesToIgnore.Contains(b.BarName)))
			{
				bar.OptionsBar.DrawDragBorder = fixieren;
			}
		}
	}
}
