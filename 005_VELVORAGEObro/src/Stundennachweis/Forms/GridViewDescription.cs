using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.GEObüro.Stundennachweis.Forms
{
	internal class GridViewDescription
	{
		#region GridViewMethods

		/// <summary>
		/// A row counts as a difference row when Beschreibung starts with "+". A null value gives
		/// false.
		/// </summary>
		public static bool IsDiffZeile(GridHitInfo obj)
		{
			return ((string)obj.View.GetRowCellValue(obj.RowHandle, "Beschreibung"))?.StartsWith("+") ?? false;
		}

		#endregion
	}
}
