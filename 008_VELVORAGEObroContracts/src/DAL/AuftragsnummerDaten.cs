/*
 * Plain carrier with public fields for order numbering data; every field is a string except the
 * int AuftragsartId.
 */
namespace VELVORA.GEObüro.Contracts.DAL
{
    public class AuftragsnummerDaten
    {
        public string NächsteNummer;
        public string LetzteNummer;
        public string Muster;
        public string Inkrement;
        public int AuftragsartId;
        public string Name;
        public string Nummer;
        public string Betreff;
    }
}
