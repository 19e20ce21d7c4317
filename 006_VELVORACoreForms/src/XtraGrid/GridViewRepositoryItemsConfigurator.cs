/*
 * Lets repository item configurators adjust a cell's appearance from its value while a grid view
 * draws cells. On every CustomDrawCell, a column whose editor has a registered initializer looks
 * up the configurator for its editor name, which sets the appearance from the cell value. The draw
 * handler is removed again when the view is disposed.
 */
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class GridViewRepositoryItemsConfigurator
    {
        private readonly AutoGridColumnManager autoGridColumnManager;

        public GridViewRepositoryItemsConfigurator(AutoGridColumnManager autoGridColumnManager)
        {
            this.autoGridColumnManager = autoGridColumnManager;
        }

        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            view.Disposed += View_Disposed;
            SubscribeEvents(view);
        }

        [ExcludeFromCodeCoverage]
        private void SubscribeEvents(GridView view)
        {
            // Removing the draw handler before adding it keeps one per view.
            UnsubscribeEvents(view);
            view.CustomDrawCell += view_CustomDrawCell_ZeichnenDerZelleWennRepositoryItem;
        }

        [ExcludeFromCodeCoverage]
        private void UnsubscribeEvents(GridView view)
        {
            view.CustomDrawCell -= view_CustomDrawCell_ZeichnenDerZelleWennRepositoryItem;
        }

        [ExcludeFromCodeCoverage]
        private void View_Disposed(object sender, EventArgs e)
        {
            GridView view = (GridView)sender;
            UnsubscribeEvents(view);
        }

        [ExcludeFromCodeCoverage]
        private void view_CustomDrawCell_ZeichnenDerZelleWennRepositoryItem(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column.ColumnEdit == null)
            {   return; }
            if (autoGridColumnManager.RepositoryItemAdapter.ExistInitializer(e.Column.ColumnEdit) == false)
            { return; }

            // GetConfigurator may return null, in which case the cell keeps its default
            // appearance.
            autoGridColumnManager.RepositoryItemAdapter.GetConfigurator(e.Column.ColumnEditName)?.SetAppearanceByValue(e.Column.ColumnEdit, e.Appearance, e.CellValue);
        }
    }
}
