/*
 * Gives the lookup editor's find filter a WHERE clause built by a delegate, so the focused row is
 * read each time the filter calls it rather than once at construction. While the Vorgangsart
 * lookup editor is open, the lower bound is that row's MindestStufe; otherwise it is 6. For
 * example, MindestStufe 2 yields ID >= 2 AND ID < 10 AND gesperrt = 0.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Mahnungen.Behaviors
{
    internal class FilterMahnungenBehavior
    {
        public FilterMahnungenBehavior(GridView gridView, IRepositoryItemConfigurator conf)
        {
            System.Func<string> s = () => 
            {
                var minStufe = GetMinMahnStufe(gridView);
                return $@"
ID >= {minStufe}
AND ID < 10
AND gesperrt = 0
";
            };
            conf.FindFilter = new WhereFilter(s);
        }

        int GetMinMahnStufe(GridView view)
        {
            MahnlisteItem mahnlisteItem = null;
            if (view.FocusedColumn.FieldName == "Vorgangsart" && view.ActiveEditor is GridLookUpEditBase activeEditor)
                mahnlisteItem = view.GetRow(view.FocusedRowHandle) as MahnlisteItem;

            return mahnlisteItem?.MindestStufe ?? 6;
        }
    }
}
