/*
 * Map extract request with optional format and scale, a map section, and supplementary text with
 * an optional attachment.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class KartenAuszug
    {
        public KartenFormate? Formate { get; set; }
        public Maßstäbe? Maßstab { get; set; }
        public Kartenausschnitt Kartenausschnitt { get; set; }
        public string Ergänzung { get; set; }
        public DateiAnhang ErgänzungDokument { get; set; }
    }
}
