/*
 * Colors the order-hours cell of each difference-grid row red when order hours are below personnel
 * hours, and green otherwise. The behavior subscribes to CustomDrawCell in its constructor and
 * unsubscribes on Dispose.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Data;
using System;
using System.Drawing;

namespace VELVORA.GEObüro.Tagebuchdifferenz
{
    public class TagebuchdifferenzColorBehavior : IDisposable
    {
        /// <summary>
        /// Reads the two hour fields by name from the row object, whatever its concrete type.
        /// </summary>
        private readonly DataSourceValue dataSourceValue = new DataSourceValue();
        private GridView gridView;
        private bool disposed;

        public TagebuchdifferenzColorBehavior(GridView gridView)
        {
            this.gridView = gridView;
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            gridView.CustomDrawCell += View_CustomDrawCell_Status;
        }

        private void UnsubscribeEvents()
        {
            gridView.CustomDrawCell -= View_CustomDrawCell_Status;
        }

        private void View_CustomDrawCell_Status(object sender, RowCellCustomDrawEventArgs e)
        {
            // Only the Auftragsstunden column is recolored, but the comparison also reads
            // Personalstunden from the same row.
            if (e.Column.FieldName == nameof(TagebuchdifferenzDto.Auftragsstunden))
            {
                var view = (GridView)sender;
                var aufstunden = view.GetRow(e.RowHandle);
                var auftragsstunden = Convert.ToDouble(dataSourceValue.GetValue(aufstunden, nameof(TagebuchdifferenzDto.Auftragsstunden)));
                var personalstunden = Convert.ToDouble(dataSourceValue.GetValue(aufstunden, nameof(TagebuchdifferenzDto.Personalstunden)));
                // For example, 7.5 against 8 gives red, while 8 against 8 or 9 against 8 gives
                // green.
                e.Appearance.ForeColor = auftragsstunden < personalstunden ? Color.Red : Color.Green;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Unsubscribing happens only on an explicit Dispose. A second Dispose call does
            // nothing because the disposed flag is already set.
            if (!disposed && disposing)
            {
                UnsubscribeEvents();
                gridView = null;
            }
            disposed = true;
        }

        ~TagebuchdifferenzColorBehavior()
        {
            // Runs with false, so only the disposed flag is set and the grid view is not touched.
            Dispose(false);
        }
    }
}
