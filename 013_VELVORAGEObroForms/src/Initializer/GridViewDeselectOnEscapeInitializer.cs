/*
 * Makes Escape clear a grid view's row selection, but only while its grid control has focus; the
 * key is then marked handled.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class GridViewDeselectOnEscapeInitializer
	{
		public GridViewDeselectOnEscapeInitializer(GridView gridView)
		{
			gridView.KeyDown += delegate (object sender, KeyEventArgs e)
			{
				if (!gridView.GridControl.IsFocused)
				{
					return;
				}
				if (e.KeyCode == Keys.Escape)
				{
					gridView.ClearSelection();
					e.Handled = true;
				}
			};
		}
	}
}
