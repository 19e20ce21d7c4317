/*
 * Keeps the Stunden, Beträge and Salden grids on the same employee and drives the month calendar
 * from that employee. Focusing a row in any grid stores its #Mitarbeiter in currentMitarbeiterId,
 * moves focus to that employee in the other grids and bolds the employee's worked days; choosing a
 * date then opens GBTagebuch for that employee. Row events are detached while LoadCommand runs and
 * reattached afterwards. Before printing the Stunden selection is mirrored to the other grids, and
 * before saving all selections are cleared.
 */
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Personalmonatsliste.Forms;
using VELVORA.GEObüro.Personalmonatsliste.ViewModel;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Personalmonatsliste.Behaviors
{
	public class PersonalmonatslisteSelectBehavior
	{
		private readonly PersonalmonatslisteViewModel viewModel;
		private readonly PersonalmonatslisteControl control;
		/// <summary>
		/// -1 means no employee has been focused yet; until a row focus sets it, choosing a
		/// calendar date does nothing.
		/// </summary>
		private int currentMitarbeiterId = -1;

		public PersonalmonatslisteSelectBehavior(PersonalmonatslisteViewModel viewModel, PersonalmonatslisteControl control)
		{
			this.control = control;
			this.viewModel = viewModel;

			RegisterRowEvents();
			// Reloading rebinds the grids, so row events are detached meanwhile; afterwards the
			// Stunden focus is applied once by hand to refresh the other grids and the calendar.
			this.viewModel.LoadCommand.Executing += (_, __) => UnRegisterRowEvents();
			this.viewModel.LoadCommand.Executed += (_, __) =>
			{
				RegisterRowEvents();
				GridView_FocusedRowChanged(this.control.GridViewStunden);
			};

			this.control.MonthCalendar.DateSelected += MonthCalendar_DateSelected;
			this.viewModel.PrintCommand.Executing += PrintCommand_Executing;
			this.viewModel.SaveCommand.Executing += SaveCommand_Executing;
		}

		private void SaveCommand_Executing(object? sender, System.ComponentModel.CancelEventArgs e)
		{
			this.control.GridViewStunden.ClearSelection();
			this.control.GridViewBeträge.ClearSelection();
			this.control.GridViewSalden.ClearSelection();
		}

		/// <summary>
		/// Rows are matched by employee id, since a row handle of one grid does not identify a row
		/// in another; matches are added to any existing selection, and an empty Stunden selection
		/// leaves the other grids unchanged.
		/// </summary>
		private void PrintCommand_Executing(object? sender, System.ComponentModel.CancelEventArgs e)
		{

			int[] selectedMitarbeitersFromStunden = GetSelectedMitarbeiterIdsFromStunden();
			if (!selectedMitarbeitersFromStunden.Any())
				return;

			SelectMitarbeiterIdsInGridView(selectedMitarbeitersFromStunden, control.GridViewBeträge);
			SelectMitarbeiterIdsInGridView(selectedMitarbeitersFromStunden, control.GridViewSalden);
		}

		private int[] GetSelectedMitarbeiterIdsFromStunden()
		{
			GridView stundenView = this.control.GridViewStunden;
			return stundenView.GetSelectedRows()
				.Select(row => GetMitarbeiterIdFromRow(stundenView, row))
				.ToArray();
		}

		private void SelectMitarbeiterIdsInGridView(int[] mitarbeiterIds, GridView gridView)
		{
			foreach (var rowHandle in GetRowHandlesFromMitarbeiterIds(mitarbeiterIds, gridView))
				gridView.SelectRow(rowHandle);
		}

		private int[] GetRowHandlesFromMitarbeiterIds(int[] mitarbeiterIds, GridView gridView)
		{
			var rowHandleList = new System.Collections.Generic.List<int>();
			foreach (int id in mitarbeiterIds)
			{
				int rowHandle = gridView.LocateByValue("#Mitarbeiter", id);
				rowHandleList.Add(rowHandle);
			}
			return rowHandleList.ToArray();
		}


		private void MonthCalendar_DateSelected(object sender, DateRangeEventArgs e)
		{
			if (currentMitarbeiterId < 0)
				return;

			// The calendar's SelectionStart is passed together with the current employee as a
			// tuple to the GBTagebuch form.
			DateTime tagebuchDatum = control.MonthCalendar.SelectionStart;
			(int currentMitarbeiterId, DateTime tagebuchDatum) parameter = (currentMitarbeiterId, tagebuchDatum);
			GEObüroMain.gbform.Execute("GBTagebuch", parameter);
		}

		private void RegisterRowEvents()
		{
			control.GridViewStunden.FocusedRowChanged += GridViewStunden_FocusedRowChanged;
			control.GridViewBeträge.FocusedRowChanged += GridViewBeträge_FocusedRowChanged;
			control.GridViewSalden.FocusedRowChanged += GridViewSalden_FocusedRowChanged;
		}

		private void UnRegisterRowEvents()
		{
			control.GridViewStunden.FocusedRowChanged -= GridViewStunden_FocusedRowChanged;
			control.GridViewBeträge.FocusedRowChanged -= GridViewBeträge_FocusedRowChanged;
			control.GridViewSalden.FocusedRowChanged -= GridViewSalden_FocusedRowChanged;
		}

		private void GridViewSalden_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			GridView_FocusedRowChanged((GridView)sender);
		}

		private void GridViewBeträge_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			GridView_FocusedRowChanged((GridView)sender);
		}

		private void GridViewStunden_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			GridView_FocusedRowChanged((GridView)sender);
		}

		private void GridView_FocusedRowChanged(GridView view)
		{
			// An empty grid leaves the stored employee and the other grids unchanged.
			if (view.RowCount > 0)
			{
				currentMitarbeiterId = GetMitarbeiterIdFromRow(view, view.FocusedRowHandle);
				// Setting FocusedRowHandle in the other grids raises their FocusedRowChanged,
				// which would re-enter this method, so the handlers are detached around the sync.
				UnRegisterRowEvents();
				SelectMitarbeiterIdInAllViews(view);
				RegisterRowEvents();

				ShowUserTagebücherInKalender();
			}
		}

		/// <summary>
		/// Expects each row to be a DataRowView with an int #Mitarbeiter column; other data makes
		/// the casts throw.
		/// </summary>
		private int GetMitarbeiterIdFromRow(GridView view, int rowHandle)
		{
			DataRow dataRow = ((DataRowView)view.GetRow(rowHandle)).Row;
			return (int)dataRow["#Mitarbeiter"];
		}

		private void SelectMitarbeiterIdInAllViews(GridView view)
		{
			if (view != control.GridViewStunden)
				SelectMitarbeiterIdInView(control.GridViewStunden);

			if (view != control.GridViewBeträge)
				SelectMitarbeiterIdInView(control.GridViewBeträge);

			if (view != control.GridViewSalden)
				SelectMitarbeiterIdInView(control.GridViewSalden);
		}

		private void SelectMitarbeiterIdInView(GridView gridView)
		{
			// If the employee is not in this grid, its focus stays where it was.
			int rowHandle = gridView.LocateByValue("#Mitarbeiter", currentMitarbeiterId);
			if (rowHandle != GridControl.InvalidRowHandle)
				gridView.FocusedRowHandle = rowHandle;
		}

		private void ShowUserTagebücherInKalender()
		{
			control.MonthCalendar.BoldedDates = viewModel.personalmonatslisteController.GetGearbeiteteTage(currentMitarbeiterId);
			DateTime tagebücherDatum = GetTagebücherDatum();
			// MinDate becomes day 1 of the reference month, e.g. day 15 gives day 1 of the same
			// month, so earlier months cannot be shown.
			control.MonthCalendar.MinDate = new DateTime(tagebücherDatum.Year, tagebücherDatum.Month, 1);
			control.MonthCalendar.SetDate(tagebücherDatum);
		}

		private DateTime GetTagebücherDatum()
		{
			// When AusgewertetBisActive is set, AusgewertetBisDate must hold a value, or .Value
			// throws.
			return viewModel.AusgewertetBisActive ? viewModel.AusgewertetBisDate.Value : viewModel.StandVomDate;
		}
	}
}
