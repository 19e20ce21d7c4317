/*
 * Groups optional grid behaviours behind a chainable API. The constructor runs
 * GridViewFeatureInitializer.InitGridView on each GridView in the control's Views. Each later
 * method attaches one more behaviour to the same control and returns this, so calls can be
 * chained. The behaviour objects created by those methods are not kept in any field of this class.
 */
using DevExpress.Data.PivotGrid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Behaviors;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlFeatureInitializer
	{
		private readonly GridControl gridControl;

		/// <summary>
		/// Exposed so callers can reach the same view initializer that set up the existing views.
		/// </summary>
		public GridViewFeatureInitializer GridViewFeatureInitializer { get; private set; }

		public GridControlFeatureInitializer(GridControl gridControl)
		{
			this.gridControl = gridControl;
			this.GridViewFeatureInitializer = new GridViewFeatureInitializer();

			foreach (var item in gridControl.Views)
			{
				var gridView = item as GridView;
				if (gridView != null)
				{
					this.GridViewFeatureInitializer.InitGridView(gridView);
				}
			}
		}

		public GridControlFeatureInitializer ShowAlwaysColumnHeaderTooltip(ToolTipController toolTipController)
		{
			new GridViewShowAlwaysColumnHeaderTooltip(this.gridControl, toolTipController);
			return this;
		}

		public GridControlFeatureInitializer DeleteRowsByKeyInitializer()
		{
			new GridControlDeleteRowsByKeyInitializer(this.gridControl, null, null);
			return this;
		}

		public GridControlFeatureInitializer UpdateRowOnCommandExecuting(params IDefaultCommand[] commands)
		{
			new GridControlUpdateRowOnCommandExecuting(this.gridControl, commands);
			return this;
		}
	}
}
