/*
 * Adds Sum totals for a set of grid fields to the view footer and to each group row, then keeps
 * those totals current. The constructor only stores its inputs and subscribes to the column
 * initializer's BeforeLoad. The first BeforeLoad shows the footer, registers a footer summary and
 * a group summary per field, hooks the refresh events and recomputes once. After that, an edit in
 * a summed column or a Loaded event from the controller triggers a recompute. All steps use the
 * same field list and format string.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Controller;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class AddGridViewFooterSummenInitializer
    {
        private readonly GridView gridView;
        private readonly IDefaultController controller;
        private readonly AutoGridColumnInitializerCore autoGridColumnInitializer1;
        private readonly string[] fieldNames;
        private readonly string groupSummaryFormat;

        public AddGridViewFooterSummenInitializer(GridView gridView, AutoGridColumnInitializerCore autoGridColumnInitializer, IDefaultController controller, string groupSummaryFormat, params string[] fieldName)
        {
            this.controller = controller;
            this.groupSummaryFormat = groupSummaryFormat;

            fieldNames = fieldName;
            autoGridColumnInitializer1 = autoGridColumnInitializer;
            this.gridView = gridView;

            autoGridColumnInitializer1.BeforeLoad += AutoGridColumnInitializer1_BeforeLoad_InitGridSummary;
        }

        private void AutoGridColumnInitializer1_BeforeLoad_InitGridSummary(object sender, EventArgs e)
        {
            // Detaching first makes the setup run once; a later BeforeLoad would otherwise add
            // duplicate summary items for the same fields.
            autoGridColumnInitializer1.BeforeLoad -= AutoGridColumnInitializer1_BeforeLoad_InitGridSummary;

            ShowGridFooter();
            AddSummaryToGrid();
            AddGroupSummaryToColumn();

            InitEvents();
            UpdateGridSummaries();
        }

        private void InitEvents()
        {
            gridView.CellValueChanged += GridView1_CellValueChanged_ForUpdateSumme;
            // BeginInvoke queues the refresh on the grid control's thread, so it runs after the
            // current message and works even when Loaded is raised on another thread.
            controller.Loaded += (_, _) => gridView.GridControl.BeginInvoke(new Action(UpdateGridSummaries));
        }

        private void UpdateGridSummaries()
        {
            gridView.UpdateSummary();
        }

        private void ShowGridFooter()
        {
            gridView.OptionsView.ShowFooter = true;
        }

        private void AddSummaryToGrid()
        {
            foreach (var fieldName in fieldNames)
            {
                // Each name must match a column field name in the view, because the column is
                // looked up by it.
                gridView.Columns[fieldName].Summary.Add(SummaryItemType.Sum, fieldName, groupSummaryFormat);
            }
        }

        private void AddGroupSummaryToColumn()
        {
            foreach (var fieldName in fieldNames)
            {
                var column = gridView.Columns[fieldName];
                gridView.GroupSummary.Add(SummaryItemType.Sum, fieldName, column, groupSummaryFormat);
            }
        }

        private void GridView1_CellValueChanged_ForUpdateSumme(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (!IsFeldNamesContainsTheCurrentEditingColumn()) return;

            UpdateGridSummaries();

            // With fields "A" and "B", an edit in column "C" returns early and the totals are not
            // recomputed.
            bool IsFeldNamesContainsTheCurrentEditingColumn() => Array.Exists(fieldNames, fieldName => e.Column.FieldName == fieldName);
        }
    }
}
