namespace VELVORA.Trafo
{
    /// <summary>
    /// A point for ProjectionConversion: x the easting (Rechtswert) or the longitude, y the northing (Hochwert) or
    /// the latitude, in metres or degrees; z the height.
    /// </summary>
    public class Koordinaten
    {
        public double x { get; set; }

        public double y { get; set; }

        public double z { get; set; }
    }
}
