/*
 * Sets up one GridView with a fixed list of behaviors. Cell editors open on mouse down, and the
 * find panel also searches expanded detail views. It then adds initializers for text selection,
 * error icons, null prompts, red negative money, selection colors, select-all per column, clearing
 * with Delete, right-click row selection, fonts, general features and Escape deselection.
 */
using VELVORA.Core.Contracts;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Initializer
{
	public class GridViewInitializer
	{
		private List<int> hashCodes = new List<int>();

		public GridViewInitializer(GridView gridView, string gridFont = null)
		{
			int hashCode = gridView.GetHashCode();
			if (hashCodes.Contains(hashCode))
			{
				return;
			}
			gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseDown;
			// Before the control has a handle, the option is set at once. Afterwards it is posted
			// with BeginInvoke, so it runs later on the control's UI thread.
			if (!gridView.GridControl.IsHandleCreated)
			{
				ActivateFindPanelSearchInDetails(gridView);
			}
			else
			{
				gridView.GridControl.BeginInvoke(new MethodInvoker(delegate
				{
					ActivateFindPanelSearchInDetails(gridView);
				}));
			}

			new GridViewSelectAllTextInitializer(gridView);
			new GridViewErrorIconInitializer(gridView);
			new GridViewShowNullValuePromptInitializer(gridView);
			new GridViewPaintNegativeMoneyInRedInitializer(gridView);
			new GridViewPaintSelectedRowsWithSelectionColorInitializer(gridView);
			new GridViewSelectAllByColumnButtonClickInitializer(gridView);
			new GridViewClearFieldByDeleteKey(gridView);
			new GridViewSelectRowByRightClick(gridView);

			// gridFont may be null; GridViewFontInitializer receives it unchanged.
			new GridViewFontInitializer(gridView, gridFont);

			new GridViewFeatureInitializer().InitGridView(gridView);

			new GridViewDeselectOnEscapeInitializer(gridView);

			// The view's hash is recorded only after all initializers have run.
			hashCodes.Add(hashCode);
		}

		private void ActivateFindPanelSearchInDetails(GridView gridView)
		{
			gridView.OptionsFind.AllowFindInExpandedDetails = DefaultBoolean.True;
		}
	}
}
