/*
 * Keeps the columns of the sum grid view in step with the DataTable behind the overview. After
 * each load command and each settings restore, every column is placed at its field's position in
 * that table, or hidden when the field is missing or the table is null. The pass runs between
 * BeginUpdate and EndUpdate. Caption helpers build day captions from the day number in a column's
 * caption and the view model's month.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Stundennachweis.Bl;
using VELVORA.GEObüro.Stundennachweis.Dal;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Stundennachweis
{
	public class ResetColumnsVisibility
	{
		#region Member

		private readonly StundennachweisViewModel viewModel;
		private readonly StundennachweisControl control;

		#endregion

		private GridView SummenGridView => control.SummeGridView;

		/// <summary>
		/// This is a hard cast, so a non-DataTable source throws here, while null passes through as
		/// null.
		/// </summary>
		private DataTable SummenDataTable => (DataTable)viewModel.DataSourceÜbersicht;

		public ResetColumnsVisibility(StundennachweisViewModel viewModel, StundennachweisControl control, ISettingsController settingsController)
		{
			this.viewModel = viewModel;
			this.control = control;

			InitEvents(settingsController);
		}

		private void InitEvents(ISettingsController settingsController)
		{
			viewModel.LoadCommand.Executed += (_, __) => AdjustColumns();
			settingsController.Restored += (_, __) => AdjustColumns();
		}

		private void AdjustColumns()
		{
			try
			{
				// Batching stops the grid redrawing for each column, and the finally block always
				// pairs EndUpdate with BeginUpdate, even when an exception is thrown.
				SummenGridView.BeginUpdate();
				AdjustColumnsVisibilityCaptionsAndWidth();
			}
			finally
			{
				SummenGridView.EndUpdate();
			}
		}

		private void AdjustColumnsVisibilityCaptionsAndWidth()
		{
			foreach (GridColumn column in SummenGridView.Columns)
			{
				SetColumnVisibility(column);
			}
		}

		private void SetColumnCaptions(GridColumn gridColumn)
		{
			string caption = GetColumnCaption(gridColumn);

			gridColumn.Caption = caption;
		}

		private string GetColumnCaption(GridColumn gridColumn)
		{
			// Hidden columns and non-day columns fall back to their field name as caption.
			if (!ColumnIsVisibleAndIsADayColumn(gridColumn))
				return gridColumn.FieldName;

			return GetColumnCaptionForADay(gridColumn);
		}

		private string GetColumnCaptionForADay(GridColumn gridColumn)
		{
			var date = GetColumnDate(gridColumn);

			// Example: a Monday under an English culture gives "Mon", cut to "Mo", so the caption
			// reads "Mo " followed by the field name.
			return GetShortName(date) + " " + gridColumn.FieldName;
		}

		private string GetShortName(DateTime date)
		{
			return Application.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(int)date.DayOfWeek].Substring(0, 2);
		}

		private DateTime GetColumnDate(GridColumn gridColumn)
		{
			int dayNumber = ÜbersichtRepository.GetDayNumberFrom(gridColumn.Caption);
			// The day number comes from the current caption, not the field name, and a day outside
			// the month makes the DateTime constructor throw.
			return new DateTime(viewModel.Monat.Year, viewModel.Monat.Month, dayNumber);
		}

		private bool ColumnIsVisibleAndIsADayColumn(GridColumn gridColumn)
		{
			return gridColumn.Visible && ÜbersichtRepository.IsDayColumn(gridColumn.Caption);
		}

		private void SetColumnVisibility(GridColumn gridColumn)
		{
			int columnViewIndex = GetVisibleIndex(gridColumn);

			// The DataTable index becomes the visible order, so a field at table index 2 gets
			// VisibleIndex 2, and -1 hides the column.
			gridColumn.VisibleIndex = columnViewIndex;
			gridColumn.Visible = (columnViewIndex >= 0);
		}

		private int GetVisibleIndex(GridColumn gridColumn)
		{
			if (!IsColumnInDataTable(gridColumn))
				return -1;

			return GetColumnIndexFromDataTable(gridColumn);
		}

		private int GetColumnIndexFromDataTable(GridColumn gridColumn)
		{
			return SummenDataTable.Columns.IndexOf(gridColumn.FieldName);
		}

		private bool IsColumnInDataTable(GridColumn gridColumn)
		{
			// A null table yields false, so every column is hidden until data exists.
			return SummenDataTable?.Columns.Contains(gridColumn.FieldName) ?? false;
		}
	}
}
