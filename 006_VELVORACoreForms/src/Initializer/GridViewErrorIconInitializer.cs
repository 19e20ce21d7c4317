/*
 * Marks invalid input with the image from ErrorIcon.Image. It shows the image on the active editor
 * when a value is rejected. It also draws the image centred in the row indicator for rows whose
 * object implements IDataErrorInfo with a non-empty Error. Dispose detaches both handlers and
 * disposes the image.
 */
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Drawing;

namespace VELVORA.Core.Forms.Initializer;

public class GridViewErrorIconInitializer : IDisposable
{
    private readonly Image errorIcon;
    private GridView view;
    private bool disposed = false;

    public GridViewErrorIconInitializer(GridView view)
    {
        this.view = view;
        errorIcon = ErrorIcon.Image;
        this.view.InvalidValueException += View_InvalidValueException;
        view.CustomDrawRowIndicator += GridView1_CustomDrawRowIndicator;
    }

    private void View_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
    {
        GridView gridView = (GridView)sender;
        if (gridView.ActiveEditor is not null)
        {
            gridView.ActiveEditor.ErrorIcon = errorIcon;
        }
    }

    /// <summary>
    /// Note that this custom image will override the result of the view's Appearance.ErrorIcon property.
    /// </summary>
    private void GridView1_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
    {
        // Only indicator cells of rows that report an error are custom drawn; all others get
        // default painting.
        if (e.Info.IsRowIndicator && sender is GridView gridView && gridView.GetRow(e.RowHandle) is IDataErrorInfo dataError && !string.IsNullOrEmpty(dataError.Error))
        {
            // ImageIndex -1 makes the default painter draw the indicator without its own glyph,
            // and the icon is then drawn on top.
            e.Info.ImageIndex = -1;
            e.Painter.DrawObject(e.Info);

            var bounds = e.Bounds;
            // The bounds shrink by 1 pixel on each side.
            bounds.Inflate(-1, -1);
            // Adjust the layout depending on the custom image size:
            var imageX = bounds.X + (bounds.Width - errorIcon.Width) / 2;
            // Example: Y 0 and Height 20 become 1 and 18 after inflating. A 14-pixel icon then
            // gives 1 + (18 - 14) / 2 = 3. Odd remainders are floored by integer division.
            var imageY = bounds.Y + (bounds.Height - errorIcon.Height) / 2;
            e.Graphics.DrawImageUnscaled(errorIcon, imageX, imageY);
            e.Handled = true; // Prevent the default drawing.
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The finalizer passes false, which only sets the flag. Handlers and image are released only
    /// through Dispose().
    /// </summary>
    private void Dispose(bool disposing)
    {
        if(!disposed)
        {
            if(disposing)
            {
                if(errorIcon is not null)
                {
                    errorIcon.Dispose();
                }
                view.InvalidValueException -= View_InvalidValueException;
                view.CustomDrawRowIndicator -= GridView1_CustomDrawRowIndicator;
                view = null;
            }
        }
        disposed = true;
    }

    ~GridViewErrorIconInitializer()
    {
        Dispose(false);
    }
}
