using System.Windows.Forms;
using System.Drawing;
using VELVORA.Core.Forms.Win32API;

namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// A DataGridTextBoxColumn that can show an image to the left of the text
    /// </summary>
    public class DataGridImageTextColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// Left empty so the cell never opens an editor and the column stays display-only.
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
        }

        protected override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds,
            System.Windows.Forms.CurrencyManager source,
            int rowNum, System.Drawing.Brush backBrush,
            System.Drawing.Brush foreBrush,
            bool alignToRight)
        {
            // The icon is looked up from the cell's display text, so that text is expected to be a
            // file name or extension.
            Image icon = IconReader.GetFileTypeImage(GetDisplayValue(rowNum).ToString(), false);

            // The left margin must be set before base.Paint so the text starts after the icon plus
            // one pixel. For example, a 16-pixel icon gives a margin of 17.
            if (icon != null)
            {
                //Increase HORIZONTAL position of the text to allow the image to fit in!
                xMarginLeft = icon.Size.Width + 1;
            }

            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);

            // The icon is drawn after the text so that the background painted by base.Paint does
            // not cover it.
            if (icon != null){
                g.DrawImage(icon, bounds.Left, bounds.Top + this.yMargin);
            }
        }
    }
}
