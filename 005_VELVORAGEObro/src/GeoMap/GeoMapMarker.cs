/*
 * Defines a map marker drawn as a single solid-colour silhouette of the Google blue dot. It
 * carries its source DataRow and element identity for event handlers. Two event argument classes
 * pass such a marker on, one of them together with coordinates.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using GMap.NET;
using GMap.NET.WindowsForms.Markers;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.GeoMap
{
    public class GeoMapMarker : GMarkerGoogle
    {
        public DataRow Row { get; set; }

        public bool Dragable { get; set; }

        public string ElementName { get; set; }
        public string ElementId { get; set; }
        public string Name { get; set; }

        public GeoMapMarker(PointLatLng point, int? argb) : base(point, GMarkerGoogleType.blue_dot)
        {
            // A null argb gives a white marker.
            var color = argb != null ? Color.FromArgb(argb.Value) : Color.White;

            var bitmap = this.Bitmap;
            ChangeColor(bitmap, color);

            // The recoloured bitmap is copied into a new Bitmap that replaces the marker image.
            this.Bitmap = new Bitmap(bitmap);
        }

        private void ChangeColor(Bitmap original, Color c)
        {
            // The three colour rows are zero, so the source colour is dropped. The last row adds c
            // as a constant, and alpha passes through. Example: c = (255, 0, 0) turns every pixel
            // red (1, 0, 0) while keeping its alpha. The alpha of c itself is not used.
            var map = new ColorMatrix(new[] {
                    new [] {            0,             0,             0, 0.0f, 0.0f},
                    new [] {            0,             0,             0, 0.0f, 0.0f},
                    new [] {            0,             0,             0, 0.0f, 0.0f},
                    new [] {         0.0f,          0.0f,          0.0f, 1.0f, 0.0f},
                    new [] { c.R / 255.0f, c.G / 255.0f, c.B / 255.0f, 0.0f, 1.0f},
                });

            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(map, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            using (Graphics g = Graphics.FromImage(original))
            {
                // Draws the bitmap onto itself through the matrix, recolouring it in place.
                g.DrawImage(original, new Rectangle(0, 0, original.Width, original.Height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }

    public class GeoMapMarkerEventArgs : EventArgs
    {
        public GeoMapMarkerEventArgs(GeoMapMarker marker)
        {
            Marker = marker;
        }

        public GeoMapMarker Marker { get; private set; }
    }

    /// <summary>
    /// Adds the coordinates reported for the marker.
    /// </summary>
    public class MarkerKoordinatenEventArgs : GeoMapMarkerEventArgs
    {
        public MarkerKoordinatenEventArgs(GeoMapMarker marker, Koordinaten koords) : base(marker)
        {
            Koordinaten = koords;
        }

        public Koordinaten Koordinaten { get; private set; }
    }
}
