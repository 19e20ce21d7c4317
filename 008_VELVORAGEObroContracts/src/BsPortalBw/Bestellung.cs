/*
 * One order, tying a purpose text to the plot, the entitlement and the requested text or map
 * extracts.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Bestellung
    {        
        public string Verwendungszweck { get; set; }
        public Grundstück Grundstück { get; set; }
        public Berechtigung Berechtigung { get; set; }
        public TextAuszug TextAuszug { get; set; }
        public KartenAuszug KartenAuszug { get; set; }
    }
}
