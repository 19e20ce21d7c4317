// Stand-in for GMap.NET's PointLatLng: a latitude/longitude pair.
namespace GMap.NET
{
    public struct PointLatLng
    {
        public static readonly PointLatLng Empty = new PointLatLng();

        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        public double Lat { get; set; }

        public double Lng { get; set; }

        public static bool operator ==(PointLatLng left, PointLatLng right) => left.Lat == right.Lat && left.Lng == right.Lng;

        public static bool operator !=(PointLatLng left, PointLatLng right) => !(left == right);

        public override bool Equals(object obj) => obj is PointLatLng other && this == other;

        public override int GetHashCode() => Lat.GetHashCode() ^ Lng.GetHashCode();

        public override string ToString() => "{Lat=" + Lat + ",Lng=" + Lng + "}";
    }
}
