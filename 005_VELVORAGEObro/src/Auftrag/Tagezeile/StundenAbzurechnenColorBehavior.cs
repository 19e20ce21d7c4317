/*
 * Colours the "Soll#Dauer" cells of a grid view and leaves every other column unchanged. A
 * selected cell gets the selection colour. A cell gets the read-only colour when the Tagebuch
 * parameter TagezeileUhrzeit is set and the row's "_Ist#Dauer" is non-null, non-zero and equal to
 * "Soll#Dauer". All other cells get the default colour.
 */
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Tagebuch;
using System;
using System.Data;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public partial class StundenAbzurechnenColorBehavior
	{
		private readonly ITagebuchParameter tagebuchParameter;

		public StundenAbzurechnenColorBehavior(GridView gridView, ITagebuchParameter tagebuchParameter)
		{
			this.tagebuchParameter = tagebuchParameter;
			gridView.RowCellStyle += View_RowCellStyle;
		}

		private void View_RowCellStyle(object sender, RowCellStyleEventArgs e)
		{
			if(e.Column.FieldName == "Soll#Dauer")
			{
				var view = (GridView)sender;

				// Selection wins over the read-only check, so a selected cell never shows the
				// read-only colour.
				if(view.IsCellSelected(e.RowHandle, e.Column))
				{
					AppearanceHelper.SetSelectedColor(e.Appearance);
				}
				else if(DoesCellShouldAppearReadonly(view, e.RowHandle, e.Column))
				{
					AppearanceHelper.SetReadOnlyColor(e.Appearance);
				}
				else
				{
					AppearanceHelper.SetDefaultColor(e.Appearance);
				}
			}
		}

		private bool DoesCellShouldAppearReadonly(GridView view, int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column)
		{
			var row = GetDataRow(view, rowHandle);
			// The && chain short-circuits, so the null and zero checks on "_Ist#Dauer" always run
			// before the comparison.
			return tagebuchParameter.TagezeileUhrzeit
				&& row != null
				&& IsGeleistetValid(row)
				&& GeleistetEqualsAbzurechnen(row);
		}

		private bool IsGeleistetValid(DataRow row)
		{
			return !IsGeleistetNull(row)
				&& !IsGeleistetZero(row);
		}

		private bool GeleistetEqualsAbzurechnen(DataRow row)
		{
			// object.Equals on the boxed cell values needs both the same type and the same value.
			// A decimal 2 and a double 2 count as different.
			return row["_Ist#Dauer"].Equals(row["Soll#Dauer"]);
		}

		private bool IsGeleistetNull(DataRow row)
		{
			return row["_Ist#Dauer"] is DBNull;
		}

		/// <summary>
		/// Called only after the null check; a zero duration of any numeric type counts as zero.
		/// </summary>
		private bool IsGeleistetZero(DataRow row)
		{
			return System.Convert.ToDecimal(row["_Ist#Dauer"]) == 0m;
		}

		private DataRow GetDataRow(GridView view, int rowHandle)
		{
			// Rows not backed by a DataRowView, for example the new-item row, yield null and
			// therefore never look read-only.
			return view.GetRow(rowHandle) is DataRowView dataRowView
				? dataRowView.Row
				: null;
		}
	}
}
