/*
 * Applies a set of standard behaviors to a grid control. Tab-key focus handling and the filter
 * tooltip are always added. Clipboard support and custom tooltips are added only when their
 * arguments are given. Each GridView then gets the per-view setup. The created objects are not
 * kept; their constructors do the work.
 */
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.Contracts;
using System;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class GridControlInitializer
	{
		public GridControlInitializer(GridControl gridControl, Action refreshRepositoryItems = null, IClipboard clipboard = null, string gridFont = null, Func<GridView, IPolicyManager> getPolicyManager = null, Func<Autofac.IComponentContext> contextForTooltipInfos = null)
		{
			new GridControlSetFocusByTabKeyInitializer(gridControl, getPolicyManager);
			if (clipboard != null)
			{
				// The predicate returns false only for the column whose FieldName equals
				// DruckAuswahlSpaltenName, which keeps that column out of clipboard handling.
				new GridControlClipboardInitializer(gridControl, clipboard, refreshRepositoryItems, (GridColumn column) => Contracts.Constants.DruckAuswahlSpaltenName != column.FieldName);
			}
			new GridControlShowFilterToolTip(gridControl);
			if (contextForTooltipInfos != null)
			{
				new GridControlShowCustomToolTip(gridControl, contextForTooltipInfos);
			}
			// OfType skips views that are not GridViews, so the cast cannot fail.
			foreach (GridView item in gridControl.Views.OfType<GridView>())
			{
				new GridViewInitializer(item, gridFont);
			}
		}
	}
}
