/*
 * Wrapper kinds valued 0 to 8 in order; None is 0 and so is the default value.
 */
namespace VELVORA.GEObüro.Contracts
{
    public enum WrapperTyp
    {
        None,
        Auftragsfilter,
        Firma,
        Druckauftrag,
        TechnischeDaten,
        ExterneProgramme,
        Rechnung,
        IndivStatistik,
        DokumenteInBearbeitung
    }
}
