/*
 * Lists the file kinds known to the PortalSn export, with sonstiges as the catch-all.
 */
namespace VELVORA.PortalSnExport.Model
{
    public enum FiletypeEnum
    {
        bda, ffa, ffUebersicht, ap, strittigeGrenze, katasterfehler, abweichungNameAdresse, sonstiges
    }
}
