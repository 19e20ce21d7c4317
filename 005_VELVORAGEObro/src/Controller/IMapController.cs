/*
 * Drives a GMap.NET map: provider, zoom and maximum zoom, loading, reloading, clearing a
 * provider's cache, and resetting or adding markers.
 */
using GMap.NET;
using GMap.NET.MapProviders;
using System.Data;

namespace VELVORA.GEObüro.Controller
{
    public interface IMapController
    {
        void ClearCache(int providerDbId);

        GMapProvider Provider { get; set; }

        double Zoom { get; set; }

        int MaxZoom { get; set; }

        void LoadMap();

        void ReloadMap();

        void ResetMarkers();

        /// <summary>
        /// Because dragable defaults to false and argb to null, a plain marker needs only the
        /// earlier arguments.
        /// </summary>
        void AddMarker(PointLatLng position, string name, string elementName, string elementId, DataRow row, bool dragable = false, int? argb = null);
    }
}
