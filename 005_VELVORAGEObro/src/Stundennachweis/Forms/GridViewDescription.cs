/*
 * Reports whether a grid row is a difference row: its Beschreibung text starts with "+", and null
 * counts as false.
 */
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace VELVORA.GEObüro.Stundennachweis.Forms
{
	internal class GridViewDescription
	{
		#region GridViewMethods

		public static bool IsDiffZeile(GridHitInfo hitInfo)
		{
			return ((string)hitInfo.View.GetRowCellValue(hitInfo.RowHandle, "Beschreibung"))?.StartsWith("+") ?? false;
		}

		#endregion
	}
}
