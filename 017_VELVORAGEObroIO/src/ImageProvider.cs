/*
 * Supplies the images for the base class as a list with a single Bitmap loaded from the given
 * file. The caller receives the bitmap and is responsible for disposing it.
 */
using System.Drawing;
using System.Collections.Generic;

namespace VELVORA.GEObüro.IO
{
    public class ImageProvider : CodeImageParserProvider
    {
        string imageFilePath;

        public ImageProvider(string imageFilePath)
        {
            this.imageFilePath = imageFilePath;
        }

        protected override IList<Image> GetImages()
        {
            var images = new List<Image>();
            var bmp = new Bitmap(imageFilePath);

            images.Add( bmp );

            return images;
        }
    }
}
