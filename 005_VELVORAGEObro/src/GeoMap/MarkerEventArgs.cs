/*
 * Event data that carries a Marker and its Koordinaten, both set once in the constructor.
 */
using System;
using VELVORA.Trafo;

namespace VELVORA.GEObüro.GeoMap
{
    public class MarkerEventArgs : EventArgs
    {
        public Marker Marker { get; private set; }

        public Koordinaten Koordinaten { get; private set; }

        public MarkerEventArgs(Marker marker, Koordinaten koordinaten)
        {
            Koordinaten = koordinaten;
            Marker = marker;
        }
    }
}
