/*
 * Keeps two parallel image lists: a small one, and a 32x32 one filled with double-size copies.
 * Each added image strip's name maps to the index of its first image. Callers add strips, icons or
 * colour swatches under a name, then turn a name plus a position within the strip into a list
 * index with GetImageIndex. Re-adding a known name does nothing, and images whose height differs
 * from the small list's image height are dropped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class ImageListRepository
    {
        readonly List<string> bitmapStripNames = new List<string>();
        readonly ImageList imagelist = new ImageList();
        readonly ImageList largeImagelist = new ImageList();
        readonly Dictionary<string, int> offsetDict = new Dictionary<string, int>();
        int currentOffset;
        static ImageListRepository instance;

        /// <summary>
        /// A shared instance is created on first access; the public constructor still allows
        /// separate repositories.
        /// </summary>
        public static ImageListRepository Instance => instance ?? (instance = new ImageListRepository());
        public ImageList ImageList => imagelist;
        public ImageList LargeImageList => largeImagelist;

        public ImageListRepository(bool transparent = true)
        {
            if (transparent)
            {
                // Pixels of this magenta colour are drawn transparent in both lists.
                imagelist.TransparentColor = Color.FromArgb(255, 0, 255);
                largeImagelist.TransparentColor = Color.FromArgb(255, 0, 255);
            }
            largeImagelist.ImageSize = new Size(32, 32);
        }

        public string[] GetStripNames() => bitmapStripNames.ToArray();

        public int GetOffset(string name) => offsetDict[name];

        public int GetOffsetCount() => offsetDict.Count;

        public int GetImageIndex(string name, int index)
        {
            int value;
            // Example: a first 48-pixel-wide strip gets offset 0 and three images, and a second
            // strip gets offset 3, so its third image is index 5. Unknown or null names give -1.
            return name != null && offsetDict.TryGetValue(name, out value) ? value + index : -1;
        }

        public int AddColor(int argb, int width = 16, int height = 16)
        {
            // The decimal ARGB value is the name, so a colour that was already added returns its
            // existing index.
            var name = argb.ToString();
            var bm = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                using (var brush = new SolidBrush(Color.FromArgb(argb)))
                {
                    // A 10x10 square inset by 3 pixels; with SourceCopy the rest of the bitmap
                    // stays fully transparent.
                    g.FillRectangle(brush, 3, 3, 10, 10);
                }
            }
            AddBitmap(bm, name);
            return GetImageIndex(name, 0);
        }

        public int AddIcon(string name, byte[] iconData)
        {
            using (var stream = new MemoryStream(iconData))
            {
                Image image = Image.FromStream(stream);

                // Alpha images with no metadata properties are reloaded from the start of the
                // stream as an icon and converted to a bitmap.
                if (Image.IsAlphaPixelFormat(image.PixelFormat) && image.PropertyIdList.Length == 0)
                {
                    stream.Position = 0;
                    var icon = new Icon(stream);
                    image = icon.ToBitmap();
                }
                AddBitmap(image, name);
                return GetImageIndex(name, 0);
            }
        }

        public void AddStripFromFile(string path)
        {
            if (GetImageIndex(path, 0) == -1)
            {
                var bm = new Bitmap(path);
                AddBitmap(bm, path);
            }
        }

        static bool thumbnailCallback()
        {
            return false;
        }

        public void AddBitmap(Icon ico, string name)
        {
            Image bm = ico.ToBitmap();
            if (bm.Height != imagelist.ImageSize.Height)
            {
                var myCallback = new Image.GetThumbnailImageAbort(thumbnailCallback);
                // Icons of another height are scaled to the list's image size, since AddBitmap
                // skips images of any other height.
                bm = bm.GetThumbnailImage(imagelist.ImageSize.Width, imagelist.ImageSize.Height, myCallback, IntPtr.Zero);
            }
            AddBitmap(bm, name);
        }

        public void AddBitmap(Image bm, string name)
        {
            if (!offsetDict.ContainsKey(name))
            {
                if (imagelist.ImageSize.Height == bm.Height)
                {
                    currentOffset = imagelist.Images.Count;
                    offsetDict.Add(name, currentOffset);
                    // AddStrip splits the image into as many images as its width holds of the
                    // list's image width.
                    imagelist.Images.AddStrip(bm);
                    AddToLargeImageList(bm);
                    bitmapStripNames.Add(name);
                }
            }
        }

        private void AddToLargeImageList(Image image)
        {
            Image larger = ResizeImage(image, new Size(image.Width * 2, image.Height * 2));
            largeImagelist.Images.AddStrip(larger);
        }

        private Image ResizeImage(Image image, Size size)
        {
            var myCallback = new Image.GetThumbnailImageAbort(thumbnailCallback);
            return image.GetThumbnailImage(size.Width, size.Height, myCallback, IntPtr.Zero);
        }

        public void Reset()
        {
            imagelist.Images.Clear();
            largeImagelist.Images.Clear();
            offsetDict.Clear();
            bitmapStripNames.Clear();
        }
    }
}
