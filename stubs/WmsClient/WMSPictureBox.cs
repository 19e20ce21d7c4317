// Stands in for the WMS client control (Wms.Client.WMSPictureBox): a picture box that shows the map image of its
// bounding box, fetched through WMSPicture; where the service cannot be reached, it shows its error image.
using System;
using System.Windows.Forms;
using Wms.Client.IO;

namespace Wms.Client
{
    public class WMSPictureBox : PictureBox
    {
        public string URL { get; set; } = "";
        public string WMSVersion { get; set; } = "";
        public string LayerName { get; set; } = "";
        public string LayerStyle { get; set; } = "";
        /// <summary>The coordinate system of the bounding box, e.g. "EPSG:25832".</summary>
        public string SRS { get; set; } = "";
        public string ImageFormat { get; set; } = "";
        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MaxX { get; set; }
        public double MaxY { get; set; }

        /// <summary>
        /// Asks the service for the map of the bounding box in the size of the control. Without a
        /// service address the picture is cleared.
        /// </summary>
        public void GetImage()
        {
            if (string.IsNullOrEmpty(URL))
            {
                Image = null;
                return;
            }

            var picture = new WMSPicture
            {
                URL = URL,
                WMSVersion = WMSVersion,
                LayerName = LayerName,
                SRS = SRS,
                ImageFormat = ImageFormat,
                MinX = MinX,
                MinY = MinY,
                MaxX = MaxX,
                MaxY = MaxY
            };
            try
            {
                Image = picture.GetImage(Math.Max(1, Width), Math.Max(1, Height));
            }
            catch (System.Net.WebException)
            {
                Image = ErrorImage;
            }
        }
    }
}
