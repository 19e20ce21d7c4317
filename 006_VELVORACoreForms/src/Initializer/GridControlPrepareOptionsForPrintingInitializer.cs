/*
 * Adjusts a GridControl's views for printing when constructed. For the main view it hooks a
 * RowCellStyle handler that gives every cell the view's row back colour. It then chooses between
 * printing only the selected rows and narrowing the active filter to the checked rows. Every view
 * in Views then gets fixed column widths and detail printing. Dispose detaches the RowCellStyle
 * handler; the option and filter changes made here stay in place.
 */
using System;

using DevExpress.XtraGrid;
using VELVORA.Core.Forms.Extensions;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlPrepareOptionsForPrintingInitializer : IDisposable
	{
		private GridControl gridControl;
		private bool disposedValue;
		private readonly string filterStringForAuswahlSpalte;

		public GridControlPrepareOptionsForPrintingInitializer(GridControl gridControl, string filterStringForSelectedRows)
		{
			this.filterStringForAuswahlSpalte = filterStringForSelectedRows;
			this.gridControl = gridControl;
			Init();
		}

		private void Init()
		{
			SetPrintSelectedRowsOnlyforMainView();

			foreach (GridView view in gridControl.Views)
			{
				SetAutoColumnWidth(view);
				SetPrintDetails(view);
			}
		}

		private void SetPrintSelectedRowsOnlyforMainView()
		{
			var mainView = gridControl.MainView as GridView;
			if (mainView != null)
			{
				SetBackColorAsDefault(mainView);
				var selectedRowCount = mainView.GetFullSelectedRowCount();
				bool multiSelect = mainView.OptionsSelection.MultiSelect;
				bool multiSelectSelectMode = mainView.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;
				bool isRowSelected = selectedRowCount > 0;
				// printAll is false only for a multi-select view in CheckBoxRowSelect mode. So
				// ordinary selection prints just the selected rows without footer, and check-box
				// selection prints the filtered rows with footer. With nothing selected,
				// everything is printed with footer.
				bool printAll = !(multiSelect && multiSelectSelectMode);

				mainView.OptionsPrint.PrintSelectedRowsOnly = printAll && isRowSelected;
				mainView.OptionsPrint.PrintFooter = !printAll || !isRowSelected;
				mainView.OptionsPrint.ExpandAllGroups = false;
				mainView.OptionsPrint.ExpandAllDetails = false;

				if (!printAll && isRowSelected && !string.IsNullOrEmpty(filterStringForAuswahlSpalte))
				{
					string filterString = mainView.ActiveFilterString;
					// The existing filter is wrapped in parentheses so its own OR terms don't bind
					// to the added condition; "[A]=1 OR [B]=2" becomes "([A]=1 OR [B]=2) AND "
					// followed by the selected-rows filter. An empty filter is simply replaced.
					filterString = !string.IsNullOrWhiteSpace(filterString) ? "(" + filterString + ")" + " AND " : string.Empty;
					mainView.ActiveFilterString = filterString + filterStringForAuswahlSpalte;
				}
			}
		}

		private void SetBackColorAsDefault(GridView mainView)
		{
			mainView.RowCellStyle += MainView_RowCellStyle_SetDefaultBackColor;
		}

		private void MainView_RowCellStyle_SetDefaultBackColor(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			GridView view = (GridView)sender;
			// While subscribed, this overrides per-cell back colours in the main view, on screen
			// as well as in print.
			e.Appearance.BackColor = view.Appearance.Row.BackColor;
		}

		private void SetAutoColumnWidth(GridView view)
		{
			view.OptionsPrint.AutoWidth = false;
			view.OptionsView.ColumnAutoWidth = false;
		}

		private void SetPrintDetails(GridView view)
		{
			view.OptionsPrint.PrintDetails = true;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					var mainView = gridControl.MainView as GridView;
					if (mainView != null)
					{
						mainView.RowCellStyle -= MainView_RowCellStyle_SetDefaultBackColor;
					}
				}

				// Later calls do nothing, so Dispose may be called more than once.
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			// Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
