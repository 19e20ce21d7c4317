/*
 * Turns an image into an Icon, first by resizing it to a square bitmap, encoding that as PNG and
 * placing a small header from the static pngiconheader table in front of the PNG bytes, then
 * letting Icon read the combined stream. If anything on that path throws, ConvertToIcon falls back
 * to a handle-based icon built from the image at its own size.
 */
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace VELVORA.Core
{
    public static class ImageConverter
    {
        /// <summary>
        /// Wandelt ein Image in eine Icon-Datei um.
        /// </summary>
        /// <param name="img">Bild welches umgewandelt werden soll.</param>
        /// <param name="size">Die Breite und Höhe des zu erstellenden Icons in Pixel (default 16).</param>
        /// <returns>Erstelltes Icon.</returns>
        public static Icon ConvertToIcon(this System.Drawing.Image img, int size = 16)
        {
            try
            {
                // Any exception on the PNG path is swallowed and answered by the fallback, which
                // ignores the requested size.
                return GetHighQualityIcon(img, size);
            }
            catch
            {
                return GetLowQualityIcon(img);
            }
        }

        private static Icon GetHighQualityIcon(System.Drawing.Image img, int size = 16)
        {
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img, new System.Drawing.Size(size, size)))
            {
                byte[] bitmapdata;
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    ms.Position = 0;
                    bitmapdata = ms.ToArray();
                }

                using (MemoryStream ms = new MemoryStream())
                {

                    // Sizes of 256 and above are written as 0, so 256 and 300 both give 0 in the
                    // size bytes instead of 0 and 44 from byte truncation.
                    if (size >= 256)
                    {
                        size = 0;
                    }

                    pngiconheader[6] = (byte)(size);
                    pngiconheader[7] = (byte)(size);
                    // The PNG length goes into two bytes, low byte first: a 1000-byte PNG gives
                    // 232 and 3.
                    pngiconheader[14] = (byte)((bitmapdata.Length) % 256);
                    pngiconheader[15] = (byte)((bitmapdata.Length) / 256);
                    pngiconheader[18] = (byte)(pngiconheader.Length);

                    ms.Write(pngiconheader, 0, pngiconheader.Length);
                    ms.Write(bitmapdata, 0, bitmapdata.Length);

                    ms.Position = 0;

                    return new Icon(ms);
                }
            }
        }

        private static Icon GetLowQualityIcon(System.Drawing.Image img)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(img);
            bmp.SetResolution(72, 72);
            return Icon.FromHandle(bmp.GetHicon());
        }

        private static byte[] pngiconheader = new byte[]
        {
            0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 1, 0, 24, 0, 0, 0, 0, 0, 0, 0, 0, 0
        };
    }
}
