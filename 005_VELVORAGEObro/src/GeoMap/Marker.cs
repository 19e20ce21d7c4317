/*
 * Holds a marker's ID, name, source row and position, which are set only by the constructor and
 * cannot change afterwards.
 */
using System.Data;
using GMap.NET;

namespace VELVORA.GEObüro.GeoMap
{
    public class Marker
    {
        public string Id { get; private set; }

        public PointLatLng Position { get; private set; }

        public string Name { get; private set; }

        public DataRow Row { get; private set; }

        public Marker(string id, string name, DataRow row, PointLatLng position)
        {
            Row = row;
            Name = name;
            Position = position;
            Id = id;
        }
    }
}
