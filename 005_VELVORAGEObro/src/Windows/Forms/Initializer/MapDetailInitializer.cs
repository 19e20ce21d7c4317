/*
 * Switches a map marker's tooltip between its plain name and a detailed text while it is the
 * current marker. Before the current marker changes, the outgoing marker is reset to its name.
 * After the change, the new marker gets a tooltip built by loading its element into a combo box
 * for orders or for addresses. Both steps are skipped when there is no current marker or it has no
 * element id.
 */
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Drawing;
using GMap.NET.WindowsForms;
using VELVORA.GEObüro.GeoMap;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class MapDetailInitializer
    {
        readonly GEObüro.GeoMap.GeoMapControl geoMapControl;

        /// <summary>
        /// One combo box per element kind, reused for every marker.
        /// </summary>
        readonly GBComboBoxAuftrag comboboxAuftrag = new GBComboBoxAuftrag();
        readonly GBComboBoxAdresse comboboxAdresse = new GBComboBoxAdresse();

        public MapDetailInitializer(GeoMap.GeoMapControl geoMapControl)
        {
            this.geoMapControl = geoMapControl;
            geoMapControl.CurrentMarkerChanging += geoMapControl_CurrentMarkerChanging;
            geoMapControl.CurrentMarkerChanged += geoMapControl_CurrentMarkerChanged;
        }

        void geoMapControl_CurrentMarkerChanged(object sender, System.EventArgs e)
        {
			if (isMarkerElementVorhanden())
	        {
				SetMarkerDetailTooltip(geoMapControl.CurrentMarker);
	        }
        }


        void geoMapControl_CurrentMarkerChanging(object sender, System.EventArgs e)
        {
			if (isMarkerElementVorhanden())
			{
				SetMarkerDefaultTooltip(geoMapControl.CurrentMarker);
			}
        }


        void SetMarkerDefaultTooltip(GeoMapMarker marker)
        {
            marker.ToolTipText = marker.Name;
        }

        void SetMarkerDetailTooltip(GeoMapMarker marker)
        {
            // ElementId must be an integer string; otherwise int.Parse throws a FormatException.
            var id = int.Parse(marker.ElementId);
            // The comparison ignores case, so "auftrag" selects the order combo box. Any other
            // name, including an empty one, selects the address combo box.
            Core.Forms.Controls.GEObüroComboBox combobox = (string.Compare(marker.ElementName, "Auftrag", true) != 0)
                                               ?
                                               comboboxAdresse
                                               :
                                               comboboxAuftrag;

            // Clears the old list, selects and loads the element by id, and only then asks the
            // combo box for its tooltip text.
            combobox.Items.Clear();
            combobox.SelectedValue = id;
            combobox.LoadComboList(id);
            marker.ToolTipText = ((Core.Contracts.IToolTipData)combobox).GetToolTipText(Point.Empty);
        }

        private bool isMarkerElementVorhanden()
        {
	        return geoMapControl.CurrentMarker != null && !string.IsNullOrEmpty(geoMapControl.CurrentMarker.ElementId);
        }
    }
}
