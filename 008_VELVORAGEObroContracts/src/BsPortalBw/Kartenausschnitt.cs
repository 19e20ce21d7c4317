/*
 * Map section given as an attached document plus a note.
 */
namespace VELVORA.GEObüro.Contracts.BsPortalBw
{
    public class Kartenausschnitt
    {
        public DateiAnhang Dokument { get; set; }
        public string Hinweis { get; set; }
    }
}
