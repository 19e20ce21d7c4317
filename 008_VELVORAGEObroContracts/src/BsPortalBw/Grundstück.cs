/*
 * Locates a plot by parcel, postal address and map section.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Grundstück
    {
        public Flurstück Flurstück { get; set; }
        public Adresse Adresse { get; set; }
        public Kartenausschnitt Kartenausschnitt { get; set; }
    }
}
