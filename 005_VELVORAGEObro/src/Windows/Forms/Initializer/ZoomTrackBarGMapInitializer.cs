/*
 * Connects a zoom track bar to a map. The bar's range follows the map's minimum and maximum zoom,
 * its value is bound to the map's Zoom property, and later changes of the maximum zoom are carried
 * over.
 */
using DevExpress.XtraEditors;
using VELVORA.GEObüro.GeoMap;
using System;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class ZoomTrackBarGMapInitializer
    {
        private readonly GeoMapControl map;
        private readonly ZoomTrackBarControl zoomTrackBarControl;

        public ZoomTrackBarGMapInitializer(ZoomTrackBarControl zoomTrackBarControl, GeoMapControl map)
        {
            this.map = map;
            this.zoomTrackBarControl = zoomTrackBarControl;
            // The minimum comes from the inner Map and the maximum from the control itself. Only
            // the maximum is updated afterwards.
            zoomTrackBarControl.Properties.Minimum = map.Map.MinZoom;
            zoomTrackBarControl.Properties.Maximum = map.MaxZoom;
            zoomTrackBarControl.EditValue = map.Map.Zoom;
            zoomTrackBarControl.DataBindings.Add("EditValue", map, "Zoom");
            map.MaxZoomChanged += map_MaxZoomChanged;
        }

        void map_MaxZoomChanged(object sender, EventArgs e)
        {
            // Keeps the track bar's upper limit equal to the map's new maximum zoom.
            this.zoomTrackBarControl.Properties.Maximum = map.MaxZoom;
        }
    }
}
