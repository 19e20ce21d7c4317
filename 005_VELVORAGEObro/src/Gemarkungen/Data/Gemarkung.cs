namespace VELVORA.GEObüro.Gemarkungen.Data
{
    /// <summary>
    /// A new Gemarkung as entered in the new-Gemarkung dialog, with the levels it belongs to: an id
    /// of -1 names a level that is entered as a new name and still has to be created, null a level
    /// that is not given.
    /// </summary>
    public class Gemarkung
    {
        public string Land { get; set; }
        public string Bezirk { get; set; }
        public string Kreis { get; set; }
        public string Gemeinde { get; set; }
        public int? LandId { get; set; }
        public int? BezirkId { get; set; }
        public int? KreisId { get; set; }
        public int? GemeindeId { get; set; }
        public string Name { get; set; }
        public string Schlüssel { get; set; }
        public double? Bodenrichtwert { get; set; }
        public double? Hochwert { get; set; }
        public double? Entfernung { get; set; }
        public double? Rechtswert { get; set; }
    }
}
