// Stand-in for GMap.NET's GMapControl, the map renderer: a plain control that keeps the map settings, the overlays
// and the map centre, and shows no map (no tiles are loaded, no marker is drawn, so no marker event fires).
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.MapProviders;

namespace GMap.NET.WindowsForms
{
    public class GMapControl : UserControl
    {
        private double zoom;

        public event MarkerClick OnMarkerClick;
        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;
        public event MapZoomChanged OnMapZoomChanged;

        public float Bearing { get; set; }
        public bool CanDragMap { get; set; }
        public Color EmptyTileColor { get; set; }
        public bool GrayScaleMode { get; set; }
        public HelperLineOptions HelperLineOption { get; set; }
        public int LevelsKeepInMemory { get; set; }
        public bool MarkersEnabled { get; set; }
        public bool PolygonsEnabled { get; set; }
        public bool RoutesEnabled { get; set; }
        public int MaxZoom { get; set; } = 2;
        public int MinZoom { get; set; } = 2;
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool NegativeMode { get; set; }
        public int RetryLoadTile { get; set; }
        public ScaleModes ScaleMode { get; set; }
        public Color SelectedAreaFillColor { get; set; }
        public bool ShowTileGridLines { get; set; }
        public bool MapScaleInfoEnabled { get; set; }
        public MouseButtons DragButton { get; set; }
        public GMapProvider MapProvider { get; set; }
        public GMaps Manager => GMaps.Instance;
        public ObservableCollection<GMapOverlay> Overlays { get; } = new ObservableCollection<GMapOverlay>();

        /// <summary>The centre of the map.</summary>
        public PointLatLng Position { get; set; }

        public double Zoom
        {
            get { return zoom; }
            set
            {
                if (zoom != value)
                {
                    zoom = value;
                    OnMapZoomChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Centres the map on the markers of the overlay with the given id; false when it holds none.
        /// </summary>
        public bool ZoomAndCenterMarkers(string overlayId)
        {
            var markers = Overlays.Where(o => overlayId == null || o.Id == overlayId).SelectMany(o => o.Markers).ToList();
            if (markers.Count == 0)
                return false;
            Position = new PointLatLng(markers.Average(m => m.Position.Lat), markers.Average(m => m.Position.Lng));
            return true;
        }

        public void ReloadMap()
        {
            Invalidate();
        }

        /// <summary>
        /// Without a drawn map no pixel stands for a place: every point of the control gives the map centre.
        /// </summary>
        public PointLatLng FromLocalToLatLng(int x, int y) => Position;

        /// <summary>A picture of the (empty) map area.</summary>
        public Image ToImage()
        {
            var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(EmptyTileColor.IsEmpty ? BackColor : EmptyTileColor);
            return bitmap;
        }
    }
}
