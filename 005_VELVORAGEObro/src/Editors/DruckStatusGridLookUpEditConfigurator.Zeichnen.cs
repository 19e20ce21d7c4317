using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Editors
{
    public partial class DruckStatusGridLookUpEditConfigurator
    {
        /// <summary>
        /// Draws into the status column of the popup the same icon that the edit shows for a
        /// value: the image of the row's value (ValueMember), centred in the cell. Rows without an
        /// image keep the normal drawing.
        /// </summary>
        private void OnStatusIconDrawing(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column.FieldName != "Status" || string.IsNullOrEmpty(valueMember))
                return;

            var view = (GridView)sender;
            var value = dataSourceValue.GetValue(view.GetRow(e.RowHandle), valueMember);
            var image = GetImage(e.Column.ColumnEdit, value);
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
