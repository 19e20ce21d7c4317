/*
 * Wraps a GMap.NET map in a Windows Forms user control that shows data-backed markers on one
 * overlay and turns mouse activity into marker events. Hovering a marker makes it the current
 * marker, and a press that starts over it locks that choice until release, so a dragable marker
 * follows the cursor and leave events during the drag don't clear it. Left clicks report the
 * clicked marker, or null on empty map, through MarkerChanged; double clicks raise
 * MarkerDoubleClick; right clicks offer a menu entry that opens the marker's element. Zoom and
 * maximum zoom pass through to the map with change events.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.ToolTips;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.GeoMap
{
    public class GeoMapControl : UserControl, IMapController
    {
        public event EventHandler CurrentMarkerChanging;
        public event EventHandler CurrentMarkerChanged;
        public event EventHandler ZoomChanged;
        public event EventHandler MaxZoomChanged;
        public event EventHandler<GeoMapMarkerEventArgs> MarkerDoubleClick;
        public event EventHandler<GeoMapMarkerEventArgs> MarkerChanged;

        /// <summary>
        /// True from a mouse press that started over a marker until the next release; while it is
        /// set, enter and leave events no longer change CurrentMarker.
        /// </summary>
        private Boolean isMarkerClicked;
        GMapControl map;
        /// <summary>
        /// The single overlay for all markers; its id "objects" is what LoadMap passes to
        /// ZoomAndCenterMarkers.
        /// </summary>
        internal readonly GMapOverlay objects = new GMapOverlay("objects");
        private GeoMapMarker currentMarker;

        public GeoMapMarker CurrentMarker
        {
            get { return currentMarker; }
            set
            {
                // Events fire only on a real change, and CurrentMarkerChanging runs before the
                // field is replaced, so its handlers still read the old marker.
                if (value != currentMarker)
                {
                    OnCurrentMarkerChanging(this, EventArgs.Empty);
                    currentMarker = value;
                    OnCurrentMarkerChanged(this, EventArgs.Empty);
                }
            }
        }
        public GMapControl Map
        {
            get { return this.map; }
        }
        public double Zoom
        {
            get { return map.Zoom; }
            set
            {
                // Setting the same zoom again raises no ZoomChanged.
                if (map.Zoom != value)
                {
                    map.Zoom = value;
                    OnZoomChanged(this, EventArgs.Empty);
                }
            }
        }

        public GeoMapControl()
        {
            InitializeComponent();
            // When Designer.DesignMode is true the constructor stops here, so the overlay, scale
            // display and left-button dragging are set up only at run time.
            if (Designer.DesignMode)
                return;
            Map.Overlays.Add(objects);
            Map.MapScaleInfoEnabled = true;
            map.DragButton = MouseButtons.Left;
        }
        public void ClearCache(int providerDbId)
        {
            // Removes primary cache entries for the given provider id that are older than the
            // current time, which covers everything cached so far.
            map.Manager.PrimaryCache.DeleteOlderThan(DateTime.Now, providerDbId);
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GeoMapControl));
            this.map = new GMapControl();
            this.SuspendLayout();
            // 
            // map
            // 
            this.map.Bearing = 0F;
            this.map.CanDragMap = true;
            resources.ApplyResources(this.map, "map");
            this.map.EmptyTileColor = System.Drawing.Color.Navy;
            this.map.GrayScaleMode = false;
            this.map.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShowHelperLines;
            this.map.LevelsKeepInMemory = 5;
            this.map.MarkersEnabled = true;
            this.map.MaxZoom = 20;
            this.map.MinZoom = 1;
            this.map.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.map.Name = "map";
            this.map.NegativeMode = false;
            this.map.PolygonsEnabled = true;
            this.map.RetryLoadTile = 3;
            this.map.RoutesEnabled = true;
            this.map.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.map.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.map.ShowTileGridLines = false;
            this.map.Zoom = 3D;
            this.map.OnMarkerClick += new GMap.NET.WindowsForms.MarkerClick(this.map_OnMarkerClick);
            this.map.OnMarkerEnter += new GMap.NET.WindowsForms.MarkerEnter(this.map_OnMarkerEnter);
            this.map.OnMarkerLeave += new GMap.NET.WindowsForms.MarkerLeave(this.map_OnMarkerLeave);
            this.map.OnMapZoomChanged += new GMap.NET.MapZoomChanged(this.map_OnMapZoomChanged);
            this.map.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.map_MouseDoubleClick);
            this.map.MouseDown += new System.Windows.Forms.MouseEventHandler(this.map_MouseDown);
            this.map.MouseMove += new System.Windows.Forms.MouseEventHandler(this.map_MouseMove);
            this.map.MouseUp += new System.Windows.Forms.MouseEventHandler(this.map_MouseUp);
            // 
            // GeoMapControl
            // 
            this.Controls.Add(this.map);
            this.Name = "GeoMapControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }
        protected override void Dispose(Boolean disposing)
        {
            // The markers overlay is owned by this control and is disposed with it.
            if (disposing)
                objects.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tooltip always shows name, left-aligned; argb goes to the marker constructor and row
        /// keeps the data behind the marker. Markers stay fixed unless dragable is passed as true.
        /// </summary>
        public void AddMarker(PointLatLng position, String name, String elementName, String elementId, DataRow row, Boolean dragable = false, Int32? argb = null)
        {
            GeoMapMarker marker = new GeoMapMarker(position, argb);
            marker.ElementName = elementName;
            marker.ElementId = elementId;
            marker.ToolTip = new GMapRoundedToolTip(marker);
            marker.ToolTip.Format.Alignment = StringAlignment.Near;
            marker.ToolTipMode = MarkerTooltipMode.Always;
            marker.Name = name;
            marker.ToolTipText = name;
            marker.Dragable = dragable;
            marker.Row = row;
            objects.Markers.Add(marker);
        }
        protected virtual void OnMaxZoomChanged(Object sender, EventArgs e)
        {
            EventHandler handler = MaxZoomChanged;
            if (handler != null) handler(sender, e);
        }
        protected virtual void OnCurrentMarkerChanging(Object sender, EventArgs e)
        {
            EventHandler handler = CurrentMarkerChanging;
            if (handler != null) handler(sender, e);
        }
        protected virtual void OnCurrentMarkerChanged(Object sender, EventArgs e)
        {
            EventHandler handler = CurrentMarkerChanged;
            if (handler != null) handler(sender, e);
        }
        protected virtual void OnMarkerDoubleClick(Object sender, GeoMapMarkerEventArgs e)
        {
            EventHandler<GeoMapMarkerEventArgs> handler = MarkerDoubleClick;
            if (handler != null) handler(sender, e);
        }
        protected virtual void OnZoomChanged(Object sender, EventArgs e)
        {
            EventHandler handler = ZoomChanged;
            if (handler != null) handler(sender, e);
        }
        private void OnMarkerChanged(GeoMapMarkerEventArgs args)
        {
            // Unlike the other events, MarkerChanged is raised with the inner GMapControl as
            // sender.
            if (MarkerChanged != null)
                MarkerChanged(Map, args);
        }
        private void map_OnMarkerEnter(GMapMarker item)
        {
            // During a press that began on a marker, hovering other markers does not change the
            // current marker.
            if (!isMarkerClicked)
                CurrentMarker = item as GeoMapMarker;
        }
        private void map_OnMarkerLeave(GMapMarker item)
        {
            if (!isMarkerClicked)
                CurrentMarker = null;
        }
        private void map_MouseUp(Object sender, MouseEventArgs e)
        {
            // The release ends the lock set in map_MouseDown. A left release with no current
            // marker, such as a click on empty map, reports null as the new marker.
            isMarkerClicked = false;
            if ((e.Button == MouseButtons.Left) && (CurrentMarker == null))
            {
                GeoMapMarkerEventArgs args = new GeoMapMarkerEventArgs(null);
                OnMarkerChanged(args);
            }
        }
        private void map_MouseMove(Object sender, MouseEventArgs e)
        {
            // Only a left-button drag with a dragable current marker moves it; the cursor's pixel
            // position is converted to latitude and longitude.
            if ((e.Button == MouseButtons.Left) && (CurrentMarker != null) && CurrentMarker.Dragable)
                CurrentMarker.Position = Map.FromLocalToLatLng(e.X, e.Y);
        }
        private void map_MouseDown(Object sender, MouseEventArgs e)
        {
            // A press over a marker locks the current choice for the whole press; a press on empty
            // map leaves hovering active.
            isMarkerClicked = (CurrentMarker != null);
        }
        private void map_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            // Double clicks on empty map raise nothing.
            if (CurrentMarker != null)
            {
                GeoMapMarkerEventArgs args = new GeoMapMarkerEventArgs(CurrentMarker);
                OnMarkerDoubleClick(this, args);
            }
        }
        private void map_OnMapZoomChanged()
        {
            OnZoomChanged(this, EventArgs.Empty);
        }
        private void map_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The item is cast to GeoMapMarker, so every marker on this map is expected to be
                // one, as AddMarker creates them.
                GeoMapMarkerEventArgs args = new GeoMapMarkerEventArgs((GeoMapMarker)item);
                OnMarkerChanged(args);
            }
            else if (e.Button == MouseButtons.Right)
            {
                GeoMapMarker marker = (GeoMapMarker)item;
                // The menu appears only when the marker has an element id; the clicked marker
                // travels in the menu item's Tag to MarkerContextMenuKlick.
                if (IsMarkerElementVorhanden(marker))
                {
                    MenuItem contextMenuItem = new MenuItem(
                        string.Format(ML.ml.ml_string(4904, "{0} öffnen"), marker.ElementName),
                        new EventHandler(MarkerContextMenuKlick))
                    {
                        Tag = item
                    };
                    new ContextMenu(new MenuItem[] { contextMenuItem }).Show(this, e.Location);
                }
            }
        }
        private Boolean IsMarkerElementVorhanden(GeoMapMarker marker)
        {
            return marker != null && !string.IsNullOrEmpty(marker.ElementId);
        }
        private void MarkerContextMenuKlick(object sender, EventArgs e)
        {
            var marker = (GeoMapMarker)((MenuItem)sender).Tag;
            // Opens the form for the marker's element name and id through the main window.
            GEObüroMain.gbform.ShowMdiForm(marker.ElementName, marker.ElementId);
        }
        public void LoadMap()
        {
            // Fits zoom and center to the markers of the "objects" overlay, so it is meant to run
            // after markers are added.
            Map.ZoomAndCenterMarkers("objects");
        }
        public void ReloadMap()
        {
            Map.ReloadMap();
        }
        public void ResetMarkers()
        {
            objects.Markers.Clear();
        }

        public GMapProvider Provider
        {
            get { return map.MapProvider; }
            set { map.MapProvider = value; }
        }
        public Int32 MaxZoom
        {
            get { return Map.MaxZoom; }
            set
            {
                if (Map.MaxZoom != value)
                {
                    Map.MaxZoom = value;
                    // Zoom is pulled down to a lowered limit before MaxZoomChanged fires: with
                    // zoom 20 and a new maximum of 18, zoom becomes 18 and ZoomChanged is raised
                    // first.
                    if (Zoom > MaxZoom)
                        Zoom = MaxZoom;
                    OnMaxZoomChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
