/*
 * Connects a GeoMapControl to a VisualisierenController. The constructor hands the map to the
 * controller as MapController, then forwards two marker events. After a marker changes, the
 * current marker is copied into a Marker, its coordinates are taken from the controller, and both
 * are raised as a position change. A double click opens the MDI form named by the marker's element
 * name for its element id. Markers without an ElementId are ignored by both handlers.
 */
using System;
using GMap.NET.WindowsForms;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.GeoMap;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class GMapInitializer
    {
        private readonly VisualisierenController controller;
        private readonly GeoMapControl mapControl;

        public GMapInitializer(GeoMapControl mapControl, VisualisierenController controller)
        {
            this.controller = controller;
            this.mapControl = mapControl;
            controller.MapController = mapControl;
            this.mapControl.MarkerDoubleClick += mapControl_MarkerDoubleClick;
            this.mapControl.MarkerChanged += mapControl_MarkerChanged;
        }

        private void mapControl_MarkerChanged(object sender, GeoMapMarkerEventArgs e)
        {
            // Reads the map's CurrentMarker rather than the event's marker.
            var currentMarker = mapControl.CurrentMarker;
            if (IsMarkerElementVorhanden(currentMarker))
            {
                var newMarker = new Marker(currentMarker.ElementId, currentMarker.ElementName, currentMarker.Row, currentMarker.Position);
                var args = new MarkerEventArgs(newMarker, controller.GetKoordinaten(newMarker.Position));
                controller.RaiseMarkerPositionChanged(args);
            }
        }

        private void mapControl_MarkerDoubleClick(object sender, GeoMapMarkerEventArgs e)
        {
            if (IsMarkerElementVorhanden(e.Marker))
            {
                // ElementId must be an integer string, for example "42"; any other text makes
                // Int32.Parse throw.
                GEObüroMain.gbform.ShowMdiForm(e.Marker.ElementName, Int32.Parse(e.Marker.ElementId));
            }
        }

        private bool IsMarkerElementVorhanden(GeoMapMarker marker)
        {
            return marker != null && !string.IsNullOrEmpty(marker.ElementId);
        }
    }
}
