/*
 * Supplies CodeImageParserProvider with a single image loaded from a file path.
 */
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.IO
{
    public class ImageProvider : CodeImageParserProvider
    {
        private string imageFilePath;

        public ImageProvider(string imageFilePath)
        {
            this.imageFilePath = imageFilePath;
        }
        /// <summary>
        /// Bitmap loading throws if the file is missing or not an image; the bitmap is not disposed
        /// here, so ownership passes to the caller.
        /// </summary>
        protected override IList<Image> GetImages()
        {
            var imageList = new List<Image>();
            var bitmap = new Bitmap(imageFilePath);

            imageList.Add(bitmap);

            return imageList;
        }
    }
}
