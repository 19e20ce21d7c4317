/*
 * Custom-draws grid group rows for columns that have an image provider registered under their
 * field name. Init must supply that dictionary before any drawing, and RegisterOn and UnregisterOn
 * attach and detach the draw handler on a view. For a matching column the handler fills the
 * background, draws the skin's plus/minus button, then draws the provider's icon for one data row
 * of the group, and finally draws the group text to the right of it. Detaching works with a new
 * delegate because delegates with the same target and method compare equal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.Core.Forms
{
    public class GroupRowImageHelper : IGroupRowImageHelper
    {
        private Dictionary<string, IImageProvider> columnImageProviders;
        public void Init(Dictionary<string, IImageProvider> columnImageProviders)
        {
            this.columnImageProviders = columnImageProviders;
        }

        public void RegisterOn(GridView view)
        {
            view.CustomDrawGroupRow += new RowObjectCustomDrawEventHandler(view_CustomDrawGroupRow);
        }

        public void UnregisterOn(GridView view)
        {
            view.CustomDrawGroupRow -= new RowObjectCustomDrawEventHandler(view_CustomDrawGroupRow);
        }

        private void view_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridGroupRowInfo info = e.Info as GridGroupRowInfo;

            // Columns without a provider keep Handled false, so the grid draws those group rows
            // itself.
            if (columnImageProviders.Keys.Contains(info.Column.FieldName))
            {
                CustomDrawSubjectColumnGroupRow(e, (GridView)sender, columnImageProviders[info.Column.FieldName]);
                e.Handled = true;
            }
        }

        public void CustomDrawSubjectColumnGroupRow(RowObjectCustomDrawEventArgs e, GridView view, IImageProvider imageProvider)
        {

            GridGroupRowInfo info = e.Info as GridGroupRowInfo;

            Brush backBrush = info.Appearance.GetBackBrush(info.Cache);
            Brush foreBrush = info.Appearance.GetForeBrush(info.Cache);

            Image image = null;
            bool disposeImage = false;
            // GetDataRowHandleByGroupRowHandle picks a data row inside the group, and that row's
            // value in the grouped column is used as the image key. The as int? cast gives null
            // for any value that is not an int, and the provider then receives null.
            if (view.GetRow(view.GetDataRowHandleByGroupRowHandle(e.RowHandle)) != null)
            {
                int dataSourceRow = view.GetDataRowHandleByGroupRowHandle(e.RowHandle);
                int? rowValue = view.GetRowCellValue(dataSourceRow, info.Column) as int?;

                image = imageProvider.GetImage(info.Column.ColumnEdit, rowValue);

                if (image != null)
                {
                    // An image wider or taller than 16 px is scaled into a new 15x15 bitmap (for
                    // example, 32x32 becomes 15x15). Only that new bitmap is owned here and
                    // disposed after drawing; the provider's own image is never disposed.
                    if (image.Size.Width > 16 || image.Size.Height > 16)
                    {
                        image = new Bitmap(image, new Size(15, 15));
                        disposeImage = true;
                    }
                }
            }

            e.Graphics.FillRectangle(backBrush, info.DataBounds);

            DrawExpandButton(e, info, view);

            Point restPos = DrawGroupRowCustomImage(e, info, image);
            // The text starts 5 px after the end of the icon, or after the button when there is no
            // icon. Its width is reduced by the icon's width but not by the button's width or the
            // 5 px gap.
            Rectangle restRect = new Rectangle(restPos.X + 5, info.DataBounds.Y,
            info.DataBounds.Width - (image?.Width ?? 0), info.DataBounds.Height);

            e.Appearance.DrawString(e.Cache, info.GroupValueText, restRect);

            if (disposeImage)
            {
                image.Dispose();
            }
        }

        private void DrawExpandButton(RowObjectCustomDrawEventArgs e, GridGroupRowInfo info, GridView view)
        {
            Image expandButtonImage = GetExpandButtonImage(e, view, view.GridControl.LookAndFeel);
            if (expandButtonImage == null)
            {
                return;
            }
            info.Graphics.DrawImage(expandButtonImage, info.ButtonBounds);
        }

        private Image GetExpandButtonImage(RowObjectCustomDrawEventArgs e, GridView view, UserLookAndFeel lookAndFeel)
        {
            Image result = null;
            SkinElement skinElement = GridSkins.GetSkin(lookAndFeel)[GridSkins.SkinPlusMinus];
            if (skinElement.Image != null)
            {
                DevExpress.Utils.ImageCollection images = skinElement.Image.GetImages();
                // In the skin's plus/minus image strip, index 1 is used for an expanded row and
                // index 0 for a collapsed one.
                int imageIndex = (view.GetRowExpanded(e.RowHandle) ? 1 : 0);
                result = images.Images[imageIndex];
            }
            return result;
        }

        private Point DrawGroupRowCustomImage(RowObjectCustomDrawEventArgs e, GridGroupRowInfo info, Image image)
        {
            Point pos = CalcImgPosition(e, info);
            if(image == null)
            {
                return pos;
            }

            info.Graphics.DrawImage(image, pos);
            return new Point(pos.X + image.Width, pos.Y);
        }

        private static Point CalcImgPosition(RowObjectCustomDrawEventArgs e, GridGroupRowInfo info)
        {
            // The icon sits directly to the right of the expand button, aligned with the button's
            // top edge.
            int space = info.ButtonBounds.Right;

            return new Point(space, info.ButtonBounds.Y);
        }
    }
}
