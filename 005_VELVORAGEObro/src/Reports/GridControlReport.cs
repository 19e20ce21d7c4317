/*
 * Prints a DevExpress grid through a ReportWriter, either in one pass or with a page break before
 * each group. For page breaks, it walks the visible rows in order and selects them, so the
 * selection holds the rows of one group at a time. When the next group row appears, it writes the
 * grid, clears the selection, and starts a new page with the header before selecting on. The
 * grid's selection is the only state shared between steps, and it is left empty afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;

namespace VELVORA.GEObüro.Reports
{
    public class GridControlReport : IReport
    {
        private readonly DevExpress.XtraGrid.GridControl gridControl;

        public bool PrintAllRows { get; set; }

        public GridControlReport(DevExpress.XtraGrid.GridControl gridControl)
        {
            this.gridControl = gridControl;
        }

        public bool NewPageForGroups { get; set; }

        #region IReport Members

        /// <summary>
        /// Returns true on every path shown, even when no grid was given. The group path runs only
        /// with NewPageForGroups and a main view that has both rows and grouping; otherwise the
        /// grid is written once.
        /// </summary>
        public bool WriteReport(ReportWriter rp)
        {
            if (gridControl == null)
                return true;

            if (PrintAllRows)
                EntferneSelektion(gridControl);

            if (!NewPageForGroups) // Nur alle zeilen drucken       
                return WriteGridControl(rp);

            // A main view that is not a GridView makes this cast throw.
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView;

            if (view.RowCount == 0)
                return WriteGridControl(rp);

            if (view.GroupCount == 0)
                return WriteGridControl(rp);

            WriteWithGroupPageBreak(rp, view);

            return true;
        }

        private void WriteWithGroupPageBreak(ReportWriter rp, DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            EntferneSelektion(view);

            var rowCount = view.RowCount;
            // For visible rows G1, a, b, G2, c: at G2 the selection {G1, a, b} is written, then a
            // page break follows, and G2 and c are written after the loop.
            for (int i = 0; i < rowCount; i++)
            {
                var rowhandle = view.GetVisibleRowHandle(i);

                if (IsGroupRow(view, rowhandle))
                {
                    // Guards the first group row so that no empty write or leading page break
                    // happens.
                    if (ExistSelectedRows(view))
                    {
                        WriteGridControl(rp);
                        EntferneSelektion(view);
                        PrepareNewPage(rp);
                    }

                    SelektiereRow(view, rowhandle);
                }
                else
                {
                    SelektiereRow(view, rowhandle);
                }
            }

            // The last group has no group row after it, so its rows are written here.
            WriteGridControl(rp);//Restliche Zeilen drucken
            EntferneSelektion(view);
        }

        private bool IsGroupRow(DevExpress.XtraGrid.Views.Grid.GridView view, int handle)
        {
            return view.IsGroupRow(handle);
        }

        private void SelektiereRow(DevExpress.XtraGrid.Views.Grid.GridView view, int handle)
        {
            view.SelectRow(handle);
        }

        private void PrepareNewPage(ReportWriter rp)
        {
            // The header is written again so that every group page starts with it.
            rp.WritePageBreak();
            rp.writeKopf();
        }

        private void EntferneSelektion(DevExpress.XtraGrid.GridControl gridControl)
        {
            // Works on the field's grid, whatever grid is passed in.
            var view = (DevExpress.XtraGrid.Views.Grid.GridView)this.gridControl.MainView;
            EntferneSelektion(view);
        }

        private void EntferneSelektion(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            view.ClearSelection();
        }

        private bool ExistSelectedRows(DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            return view.GetSelectedRows().Any();
        }

        private bool WriteGridControl(ReportWriter rp)
        {
            rp.Write(gridControl, false);
            return true;
        }


        #endregion
    }
}
