/*
 * Vorgang kinds in explicit blocks: 1 to 10 from AuftragAngelegt to AuftragFertig, Angebot at 256,
 * and 10000 to 10006 from NAS to ZUGFeRD. No member is 0.
 */
namespace VELVORA.GEObüro.Contracts
{
    public enum Vorgangsart
    {
        AuftragAngelegt = 1,
        Vorschussanforderung,
        Abschlaganforderung,
        Rechnung,
        Stornierung,
        Mahnung1,
        Mahnung2,
        Mahnung3,
        Mahnung4,
        AuftragFertig,
        Angebot = 256,
        NAS = 10000,
        Rechnungsdaten,
        XmlSchriftverkehr,
        GEOgrafExport,
        DruckErgebnis,
        XRechnung,
        ZUGFeRD
    }
}
