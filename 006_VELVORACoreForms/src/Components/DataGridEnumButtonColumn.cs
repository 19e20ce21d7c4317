/*
 * Extends the button column so that each cell shows an image chosen by its int value from
 * imageHash, and its text is the matching enum member name. Edit and Paint both get the image
 * through getImage. getImage copies each source image once at 96 dpi and caches the copy in
 * scaledImages. Clearing noControlValue lets GetControlValue go to the base, while SetControlValue
 * here does nothing.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Components
{
    public class DataGridEnumButtonColumn : DataGridButtonColumn
    {
        private Type typeOfEnum;
        protected Hashtable imageHash;
        /// <summary>
        /// Copies are keyed by the source Image instance, so values that share one image also share
        /// one copy.
        /// </summary>
        private Hashtable scaledImages = new Hashtable();

        public DataGridEnumButtonColumn(Type typeOfEnum, Hashtable imageHash) : base("")
        {
            noControlValue = false;

            this.typeOfEnum = typeOfEnum;
            this.imageHash = imageHash;
        }

        protected override void Edit(CurrencyManager source,
            int rowNum,
            Rectangle bounds,
            bool RO,
            string instantText,
            bool cellIsVisible)
        {
            base.Edit(source, rowNum, bounds, RO, instantText, cellIsVisible);

            // Only a DataRowView current item is handled. The button then drops its caption, shows
            // the row's image and keeps the row view in Tag.
            DataRowView drv = source.Current as DataRowView;
            if (drv is not null)
            {
                Image image = getImage(rowNum);

                Button b = (Button)edit;

                b.Image = image;
                b.ImageAlign = ContentAlignment.MiddleCenter;
                b.TextAlign = ContentAlignment.BottomRight;
                b.Text = "";
                b.Tag = drv;
            }
        }

        protected override void SetControlValue(object o)
        {

        }

        protected override object getZellInhalt(CurrencyManager source, int rowNum)
        {
            object value = GetValue(rowNum);

            if (value is int)
            {
                // Enum.GetName returns null for an int that has no member in the enum.
                return Enum.GetName(typeOfEnum, value);
            }
            return base.getZellInhalt(source, rowNum);
        }

        private Image getImage(int rowNum)
        {
            Image image = null;
            object value = GetValue(rowNum);
            // A value that is not an int, or has no entry in imageHash, gives no image, and then
            // nothing is drawn over the button.
            if (value is int && imageHash.ContainsKey(value))
            {
                Image source = (Image)(imageHash[value]);
                Bitmap bmp = (Bitmap)scaledImages[source];
                if (bmp is null)
                {
                    bmp = new Bitmap(source);
                    // At 96 dpi, DrawImage(image, x, y) draws the copy at its pixel size whatever
                    // resolution the source had.
                    bmp.SetResolution(96, 96);
                    scaledImages[source] = bmp;
                }
                image = bmp;
            }
            return image;
        }

        protected override void Paint(Graphics g, Rectangle bounds,
             CurrencyManager source,
             int rowNum,
             Brush backBrush,
             Brush foreBrush,
             bool alignToRight)
        {
            Image image = getImage(rowNum);
            // The editing button shows the same image as the painted cell.
            if (rowNum == editRow)
                ((Button)edit).Image = image;

            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);

            if (image is not null)
            {
                // Worked example: a 40 pixel cell with a 16 pixel image puts the image at X + 12.
                int x = bounds.X + (bounds.Width - image.Width) / 2;
                int y = bounds.Y + (bounds.Height - image.Height) / 2;
                g.DrawImage(image, x, y);
            }
        }

    }
}
