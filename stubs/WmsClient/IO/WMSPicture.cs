// Stands in for Wms.Client.IO.WMSPicture: asks the Web Map Service that URL names for one map image (a WMS GetMap
// request over the bounding box) and returns the image; a server that cannot be reached ends in the caller's error path.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;

namespace Wms.Client.IO
{
    public class WMSPicture
    {
        public string URL { get; set; }
        public string WMSVersion { get; set; }
        public string LayerName { get; set; }
        public string SRS { get; set; }
        public string ImageFormat { get; set; }
        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MaxX { get; set; }
        public double MaxY { get; set; }

        public Image GetImage(int width, int height)
        {
            using (var client = new WebClient())
            {
                if (Retriever.Proxy != null)
                    client.Proxy = Retriever.Proxy;
                using (var stream = new MemoryStream(client.DownloadData(GetMapUrl(width, height))))
                    return Image.FromStream(stream);
            }
        }

        private string GetMapUrl(int width, int height)
        {
            string c(double value) => value.ToString(CultureInfo.InvariantCulture);
            string separator = URL.Contains("?") ? (URL.EndsWith("?") || URL.EndsWith("&") ? "" : "&") : "?";
            return URL + separator
                + "SERVICE=WMS&REQUEST=GetMap&VERSION=" + Uri.EscapeDataString(WMSVersion ?? "1.1.1")
                + "&LAYERS=" + Uri.EscapeDataString(LayerName ?? "") + "&STYLES="
                + "&SRS=" + Uri.EscapeDataString(SRS ?? "")
                + "&BBOX=" + c(MinX) + "," + c(MinY) + "," + c(MaxX) + "," + c(MaxY)
                + "&WIDTH=" + width + "&HEIGHT=" + height
                + "&FORMAT=" + Uri.EscapeDataString(ImageFormat ?? "image/png");
        }
    }
}
