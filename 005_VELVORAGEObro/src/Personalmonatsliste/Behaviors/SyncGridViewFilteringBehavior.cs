/*
 * Copies the find-panel text and the #Mitarbeiter column filter from whichever GridView changed
 * its filter onto all other views passed in. Each view's ColumnFilterChanged runs the same
 * handler, which detaches itself from every view while copying and reattaches afterwards.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Personalmonatsliste.Behaviors
{
	public class SyncGridViewFilteringBehavior
	{
		private const string mitarbeiterFieldName = "#Mitarbeiter";
		private readonly GridView[] gridViews;

		public SyncGridViewFilteringBehavior(params GridView[] gridViews)
		{
			this.gridViews = gridViews;
			AddSyncFilteringEvents();
		}

		private void AddSyncFilteringEvents()
		{
			foreach (GridView view in gridViews)
				AddFilterSyncEvent(view);
		}

		private void RemoveSyncFilteringEvents()
		{
			foreach (GridView view in gridViews)
				RemoveFilterEvent(view);
		}

		private void AddFilterSyncEvent(GridView view)
		{
			view.ColumnFilterChanged += GridView_SynchronizeFiltering;
		}

		private void RemoveFilterEvent(GridView view)
		{
			view.ColumnFilterChanged -= GridView_SynchronizeFiltering;
		}

		/// <summary>
		/// The filter changes made below would raise ColumnFilterChanged on the other views and
		/// re-enter this handler, so all subscriptions are dropped first.
		/// </summary>
		private void GridView_SynchronizeFiltering(object? sender, EventArgs e)
		{
			RemoveSyncFilteringEvents();

			var sourceView = sender as GridView;
			IEnumerable<GridView> viewsToSync = GetViewsToSync(sourceView);

			SetSuchtextFromViewToViews(sourceView, viewsToSync);

			SetMitarbeiterColumnFilterFromViewToViews(sourceView, viewsToSync);

			AddSyncFilteringEvents();
		}

		/// <summary>
		/// Yields every view except the source; the lazy query is enumerated twice, once per copy
		/// step.
		/// </summary>
		private IEnumerable<GridView> GetViewsToSync(GridView sourceView)
			=> gridViews.Where(view => view != sourceView);

		private void SetSuchtextFromViewToViews(GridView sourceView, IEnumerable<GridView> viewsToSync)
		{
			string filterText = GetSuchtext(sourceView);
			foreach (GridView view in viewsToSync)
				SetSuchtext(view, filterText);
		}

		/// <summary>
		/// Only #Mitarbeiter filters are copied; filters on other columns in the target views stay
		/// as they are.
		/// </summary>
		private void SetMitarbeiterColumnFilterFromViewToViews(GridView sourceView, IEnumerable<GridView> viewsToSync)
		{
			List<string> mitarbeiterFilterStrings = GetActiveMitarbeiterFilters(sourceView);

			foreach (GridView view in viewsToSync)
				SetMitarbeiterColumnFilter(view, mitarbeiterFilterStrings);
		}

		/// <summary>
		/// Removing first makes the target match the source exactly; an empty list just clears the
		/// target's #Mitarbeiter filter.
		/// </summary>
		private void SetMitarbeiterColumnFilter(GridView view, List<string> mitarbeiterFilterStrings)
		{
			RemoveMitarbeiterFiltersFromView(view);
			AddMitarbeiterFiltersToView(view, mitarbeiterFilterStrings);
		}

		private string GetSuchtext(GridView view)
			=> view.FindFilterText;

		private void SetSuchtext(GridView view, string findFilterText)
			=> view.FindFilterText = findFilterText;

		private void AddMitarbeiterFiltersToView(GridView view, List<string> mitarbeiterFilterStrings)
		{
			GridColumn column = view.Columns[mitarbeiterFieldName];

			foreach (string filter in mitarbeiterFilterStrings)
				view.ActiveFilter.Add(column, new ColumnFilterInfo(filter));
		}

		private void RemoveMitarbeiterFiltersFromView(GridView view)
		{
			GridColumn column = view.Columns[mitarbeiterFieldName];
			view.ActiveFilter.Remove(column);
		}

		/// <summary>
		/// Collects the FilterString of each active filter entry whose column is #Mitarbeiter, to
		/// be rebuilt as ColumnFilterInfo in the targets.
		/// </summary>
		private List<string> GetActiveMitarbeiterFilters(GridView sourceView)
			=>sourceView.ActiveFilter
				.Cast<DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo>()
				.Where(filterInfo => filterInfo.Column.FieldName == mitarbeiterFieldName)
				.Select(filterInfo => filterInfo.Filter.FilterString)
				.ToList();
	}
}
