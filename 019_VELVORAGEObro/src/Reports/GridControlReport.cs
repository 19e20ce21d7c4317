/*
 * Writes a grid control to a ReportWriter, either as one block or split so that each group starts
 * on a new page. The split path drives the view's row selection: it collects a group's rows as the
 * selection, writes the grid, clears the selection, emits a page break and header, and repeats for
 * the next group.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Reports
{
    public class GridControlReport : IReport
    {
        private readonly GridControl gridControl;
        public GridControlReport(GridControl gridControl)
        {
            this.gridControl = gridControl;
        }

        public bool NewPageForGroups { get; set; }

        public bool WriteReport(ReportWriter rp)
        {
            // With no grid there is nothing to write, and the call still reports success.
            if (gridControl is null)
            {
                return true;
            }

            if (!NewPageForGroups)
            {
                return WriteGridControl(rp);
            }

            GridView view = (GridView)gridControl.MainView;
            if (view.RowCount == 0)
            {
                return WriteGridControl(rp);
            }
            if (view.GroupCount == 0)
            {
                return WriteGridControl(rp);
            }
            
            WriteWithGroupPageBreak(rp, view);

            return true;
        }

        private void WriteWithGroupPageBreak(ReportWriter rp, GridView view)
        {
            EntferneSelektion(view);

            // The row count is read once, and selecting rows does not change it. Every group row,
            // at any nesting level, closes the batch collected so far; for Group A, a1, a2, Group
            // B, b1, the grid is written with A, a1 and a2 selected, a page break follows, and
            // then B and b1 are written after the loop.
            for (int i = 0, count = view.RowCount; i < count; i++)
            {
                int currentHandle = view.GetVisibleRowHandle(i);
                if (IsGroupRow(view, currentHandle))
                {
                    if (ExistSelectedRows(view))
                    {
                        WriteGridControl(rp);
                        EntferneSelektion(view);
                        PrepareNewPage(rp);
                    }

                    SelektiereRow(view, currentHandle);
                }
                else
                {
                    SelektiereRow(view, currentHandle);
                }
            }

            WriteGridControl(rp);
            // The selection is left empty, not restored to what it was before printing.
            EntferneSelektion(view);
        }

        private bool IsGroupRow(GridView view, int handle) => view.IsGroupRow(handle);

        private void SelektiereRow(GridView view, int handle) => view.SelectRow(handle);

        private void PrepareNewPage(ReportWriter rp)
        {
            rp.WritePageBreak();
            rp.writeKopf();
        }

        private void EntferneSelektion(GridView view) => view.ClearSelection();

        private bool ExistSelectedRows(GridView view) => view.GetSelectedRows().Length != 0;

        private bool WriteGridControl(ReportWriter rp)
        {
            rp.Write(gridControl);
            return true;
        }
    }

}
