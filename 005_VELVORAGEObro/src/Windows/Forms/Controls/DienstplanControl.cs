using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.XtraGrid;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// The duty roster of a week: the year and its calendar weeks, the grid of trips and the bar of
    /// saved views.
    /// </summary>
    public class DienstplanControl : XtraUserControl, IGridControlProvider
    {
        private readonly BarManager barManager;

        public DienstplanControl()
        {
            Name = "DienstplanControl";
            GridView = new DienstplanGridView { Name = "gridView" };
            GridControl = new GridControl { Name = "gridControl", Dock = DockStyle.Fill };
            GridControl.MainView = GridView;
            AutoGridColumnInitializer = new AutoGridColumnInitializer { GridControl = GridControl };
            Controls.Add(GridControl);

            JahrDateEdit = new DateEdit { Name = "jahrDateEdit" };
            ComboBoxEditWoche = new ComboBoxEdit { Name = "comboBoxEditWoche" };
            var kopf = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            kopf.Controls.Add(JahrDateEdit);
            kopf.Controls.Add(ComboBoxEditWoche);
            Controls.Add(kopf);

            barManager = new BarManager { Form = this };
            Bar = new Bar(barManager, "Ansichten") { DockStyle = BarDockStyle.Top };
            barManager.EndUpdate();
        }

        public Bar Bar { get; }
        public GridControl GridControl { get; }
        public DienstplanGridView GridView { get; }
        public AutoGridColumnInitializer AutoGridColumnInitializer { get; }
        public AutoGridColumnManager AutoGridColumnManager => AutoGridColumnInitializer.AutoGridColumnManager;
        public DateEdit JahrDateEdit { get; }
        public ComboBoxEdit ComboBoxEditWoche { get; }

        /// <summary>
        /// Lists the calendar weeks of the year (52 or 53, counted as ISO weeks), so that the index
        /// of an item is the calendar week less one. Without a year the list stays empty.
        /// </summary>
        public void InitWocheComboBox(int? jahr)
        {
            ComboBoxEditWoche.Properties.Items.Clear();
            if (!jahr.HasValue)
            {
                return;
            }

            var kalender = CultureInfo.InvariantCulture.Calendar;
            // The 28th of December always lies in the last calendar week of its year.
            var wochen = kalender.GetWeekOfYear(new DateTime(jahr.Value, 12, 28), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            for (var woche = 1; woche <= wochen; woche++)
            {
                ComboBoxEditWoche.Properties.Items.Add("KW " + woche);
            }
        }

        /// <summary>
        /// The grid view of the trips; it remembers which master rows are expanded, so that the
        /// expansion can be restored after the rows are loaded again.
        /// </summary>
        public class DienstplanGridView : GridView
        {
            private readonly HashSet<int> expandedRowHandles = new HashSet<int>();

            public DienstplanGridView()
            {
                MasterRowExpanded += (_, e) => expandedRowHandles.Add(e.RowHandle);
                MasterRowCollapsed += (_, e) => expandedRowHandles.Remove(e.RowHandle);
            }

            public List<int> GetExpandedRowHandles()
            {
                return new List<int>(expandedRowHandles);
            }

            public void SetExpandedRowHandles(List<int> rowHandles)
            {
                foreach (var rowHandle in rowHandles)
                {
                    SetMasterRowExpanded(rowHandle, true);
                }
            }
        }
    }
}
