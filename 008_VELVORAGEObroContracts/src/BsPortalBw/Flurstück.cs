/*
 * Parcel identification in which every part is a string: number, further numbers, Gemarkung name
 * and key, and Flur.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Flurstück
    {
        public string Flurstücksnummer { get; set; }
        public string Weitere_Flurstücksnummern { get; set; }
        public string GemarkungsName { get; set; }
        public string Gemarkungsschlüssel { get; set; }
        public string Flur { get; set; }
    }
}
