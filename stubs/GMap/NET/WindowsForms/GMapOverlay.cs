// Stand-in for GMap.NET's GMapOverlay: a named layer of markers.
using System;
using System.Collections.ObjectModel;

namespace GMap.NET.WindowsForms
{
    public class GMapOverlay : IDisposable
    {
        public GMapOverlay(string id)
        {
            Id = id;
        }

        public string Id { get; }

        public ObservableCollection<GMapMarker> Markers { get; } = new ObservableCollection<GMapMarker>();

        public void Dispose()
        {
            // Only markers are cleared here, since this stub has no route or polygon collections,
            // unlike GMap.NET's overlay.
            Markers.Clear();
        }
    }
}
