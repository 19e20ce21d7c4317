/*
 * Two choices with implicit values, so Einnahmeart is 0 and is the default.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public enum DoppikKontierung
    {
        Einnahmeart,
        Schnittstelle
    }
}
