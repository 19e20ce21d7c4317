/*
 * Connects a GeoMapControl to a VisualisierenController. The controller receives the control as
 * its MapController, moved markers are reported back through the controller, and double-clicked
 * markers open a form. Both handlers ignore markers whose ElementId is null or empty.
 */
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

			this.controller.MapController = mapControl;
			this.mapControl.MarkerDoubleClick += mapControl_MarkerDoubleClick;
			this.mapControl.MarkerChanged += mapControl_MarkerChanged;
		}

		private void mapControl_MarkerChanged(object sender, GeoMapMarkerEventArgs e)
		{
			// Reads the control's CurrentMarker rather than the event's marker, and passes on a
			// new Marker whose position is also converted by GetKoordinaten.
			GeoMapMarker marker = this.mapControl.CurrentMarker;
			if (IsMarkerElementVorhanden(marker))
			{
				var neuerMarker = new Marker(marker.ElementId, marker.ElementName, marker.Row, marker.Position);
				MarkerEventArgs markerEventArgs = new MarkerEventArgs(neuerMarker, this.controller.GetKoordinaten(neuerMarker.Position));
				this.controller.RaiseMarkerPositionChanged(markerEventArgs);
			}
		}

		private void mapControl_MarkerDoubleClick(object sender, GeoMapMarkerEventArgs e)
		{
			if (IsMarkerElementVorhanden(e.Marker))
			{
				// ElementId has to be an integer string here, since it is parsed with int.Parse
				// and passed with ElementName to ShowMdiForm.
				GEObüroMain.gbform.ShowMdiForm(e.Marker.ElementName, int.Parse(e.Marker.ElementId));
			}
		}

		private bool IsMarkerElementVorhanden(GeoMapMarker marker)
		{
			return marker != null && string.IsNullOrEmpty(marker.ElementId) == false;
		}
	}
}
