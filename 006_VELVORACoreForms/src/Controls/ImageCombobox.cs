using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// A colour combo box whose entries may also carry an icon from an image list.
    /// </summary>
    public class ImageCombobox : ColorComboBox
    {
        /// <summary>
        /// An entry with the index of its icon.
        /// </summary>
        [Serializable]
        public class ImageComboItem : ColorComboItem
        {
            public ImageComboItem(OleDbDataReader dr)
                : base(dr)
            {
            }

            public ImageComboItem(string name, object wert)
                : base(name, wert)
            {
            }

            public int ImageIndex { get; set; } = -1;
        }

        /// <summary>
        /// Paints the icon of ImageIndex into the margin, or the colour swatch when there is none.
        /// </summary>
        public class ImagePainter : ColorPainter
        {
            public ImageList Images { get; set; }

            public int ImageIndex { get; set; } = -1;

            public override void Draw(Graphics gfx, Rectangle rcDraw, bool rightToLeft)
            {
                if (Images != null && ImageIndex >= 0 && ImageIndex < Images.Images.Count)
                {
                    var size = Images.ImageSize;
                    gfx.DrawImage(Images.Images[ImageIndex], rightToLeft ? rcDraw.Right - size.Width - 2 : rcDraw.X + 2, rcDraw.Y + Math.Max(0, (rcDraw.Height - size.Height) / 2), size.Width, size.Height);
                    return;
                }
                base.Draw(gfx, rcDraw, rightToLeft);
            }
        }

        private readonly ImagePainter imagePainter;

        public ImageCombobox()
            : this(new ImagePainter())
        {
        }

        private ImageCombobox(ImagePainter painter)
            : base(painter, typeof(ImageComboItem))
        {
            imagePainter = painter;
        }

        [DefaultValue(true)]
        public bool ShowIcons { get; set; } = true;

        [DefaultValue(null)]
        public ImageList ImageList
        {
            get => imagePainter.Images;
            set => imagePainter.Images = value;
        }

        public override void initItem(ComboItem item)
        {
            base.initItem(item);
            if (item is ImageComboItem imageItem)
            {
                imagePainter.ImageIndex = ShowIcons ? imageItem.ImageIndex : -1;
            }
        }
    }
}
