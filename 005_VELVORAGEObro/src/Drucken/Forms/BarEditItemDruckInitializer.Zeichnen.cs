using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Drucken.Forms
{
    partial class BarEditItemDruckInitializer
    {
        /// <summary>
        /// Draws into the status column of the drop-down the icon of the row's print status,
        /// centred in the cell, as the bar item's button shows it for the selected job. Rows
        /// without an image keep the normal drawing.
        /// </summary>
        private void OnStatusIconDrawing(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName != nameof(IDruckItem.Status))
                return;

            var druckItem = ((GridView)sender).GetRow(e.RowHandle) as IDruckItem;
            var image = druckItem is null ? null : DruckStatusImageProvider.GetImageFor(druckItem.DruckStatus);
            if (image == null)
                return;

            e.Graphics.FillRectangle(e.Cache.GetSolidBrush(e.Appearance.BackColor), e.Bounds);
            var x = e.Bounds.X + (e.Bounds.Width - image.Width) / 2;
            var y = e.Bounds.Y + (e.Bounds.Height - image.Height) / 2;
            e.Graphics.DrawImage(image, new Rectangle(x, y, image.Width, image.Height));
            e.Handled = true;
        }
    }
}
