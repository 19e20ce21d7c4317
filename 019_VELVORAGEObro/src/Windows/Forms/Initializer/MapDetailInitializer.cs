/*
 * Swaps the tooltip of the map's current marker as the selection moves. Before the current marker
 * changes, the outgoing marker's tooltip goes back to its name. After the change, the new marker
 * gets a detail tooltip built by a combo box. One order combo and one address combo are created
 * per initializer and reused for every marker. Markers without an ElementId are left alone.
 */
using System.Drawing;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.GeoMap;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class MapDetailInitializer
    {
        private readonly GeoMapControl geoMapControl;
        /// <summary>
        /// Created once here and reused for each tooltip instead of being built per marker.
        /// </summary>
        private readonly GBComboBoxAuftrag comboboxAuftrag = new GBComboBoxAuftrag();
        private readonly GBComboBoxAdresse comboboxAdresse = new GBComboBoxAdresse();

        public MapDetailInitializer(GeoMapControl geoMapControl)
        {
            this.geoMapControl = geoMapControl;
            geoMapControl.CurrentMarkerChanging += geoMapControl_CurrentMarkerChanging;
            geoMapControl.CurrentMarkerChanged += geoMapControl_CurrentMarkerChanged;
        }

        void geoMapControl_CurrentMarkerChanged(object sender, System.EventArgs e)
        {
            if (IsMarkerElementVorhanden())
            {
                SetMarkerDetailTooltip(geoMapControl.CurrentMarker);
            }
        }

        void geoMapControl_CurrentMarkerChanging(object sender, System.EventArgs e)
        {
            if (IsMarkerElementVorhanden())
            {
                SetMarkerDefaultTooltip(geoMapControl.CurrentMarker);
            }
        }

        private void SetMarkerDefaultTooltip(GeoMapMarker marker)
        {
            marker.ToolTipText = marker.Name;
        }

        private void SetMarkerDetailTooltip(GeoMapMarker marker)
        {
            // ElementId must be an integer string, or Int32.Parse throws.
            int id = System.Int32.Parse(marker.ElementId);
            // "Auftrag" in any case, such as "auftrag", picks the order combo; every other element
            // name uses the address combo.
            var combobox = string.Compare(marker.ElementName, "Auftrag", true) == 0 ? (GEObüroComboBox) comboboxAuftrag : comboboxAdresse;
            // Cleared before loading so items from the previous marker do not mix into this
            // tooltip.
            combobox.Items.Clear();
            combobox.SelectedValue = id;
            combobox.LoadComboList(id);
            // The text comes from the combo's IToolTipData implementation, called with
            // Point.Empty.
            marker.ToolTipText = ((IToolTipData) combobox).GetToolTipText(Point.Empty);
        }

        private bool IsMarkerElementVorhanden()
        {
            return geoMapControl.CurrentMarker != null && !string.IsNullOrEmpty(geoMapControl.CurrentMarker.ElementId);
        }
    }
}
