/*
 * Saves the layouts of a GridControl's non-detail views on construction and puts them back on
 * Dispose, so layout changes made in between are temporary. Each layout is serialized to XML by
 * XtraSerializationHelper and stored under the view's hash code. Restoring looks each view up by
 * the same code and skips views with no saved entry. The restore runs inside BeginUpdate/EndUpdate
 * so the grid updates once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Settings;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlSaveSettingsTemporarilyInitializer : IDisposable
	{
		private GridControl gridControl;
		private bool disposed;
		/// <summary>
		/// Keyed by GetHashCode of each view; Dictionary.Add throws ArgumentException if two views
		/// report the same code.
		/// </summary>
		private Dictionary<int, string> layoutDict = new Dictionary<int, string>();
		private readonly XtraSerializationHelper serializer = new XtraSerializationHelper();

		public GridControlSaveSettingsTemporarilyInitializer(GridControl gridControl)
		{
			this.gridControl = gridControl;
			SaveLayouts();
		}

		private void SaveLayouts()
		{
			foreach (var view in GetGridViewsWithoutDetailViews())
			{
				SaveLayout(view);
			}
		}

		private void RestoreLayouts()
		{
			var gridViews = GetGridViewsWithoutDetailViews();
			try
			{
				// The finally block calls EndUpdate even if a restore throws, so the grid is not
				// left in update mode.
				gridControl.BeginUpdate();
				foreach (var view in gridViews)
				{
					RestoreLayout(view);
				}
			}
			finally
			{
				gridControl.EndUpdate();
			}
		}

		private void SaveLayout(GridView view)
		{
			int hashCode = view.GetHashCode();
			var layout = serializer.GetXMLFromLayout(view);
			layoutDict.Add(hashCode, layout);
		}

		private void RestoreLayout(GridView view)
		{
			int hashCode = view.GetHashCode();
			string layout;
			if (layoutDict.TryGetValue(hashCode, out layout))
			{
				serializer.RestoreLayout(view, layout);
			}
		}

		private List<GridView> GetGridViewsWithoutDetailViews()
		{
			// Detail views are skipped; the cast throws InvalidCastException if any remaining view
			// is not a GridView.
			return gridControl.ViewCollection.Where(view => !view.IsDetailView).Select(view => (GridView)view).ToList();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed && disposing)
			{
				RestoreLayouts();
				this.gridControl = null;
			}
			// The flag is set on the finalizer path too, where no layout is restored.
			this.disposed = true;
		}

		~GridControlSaveSettingsTemporarilyInitializer()
		{
			this.Dispose(false);
		}
	}
}
