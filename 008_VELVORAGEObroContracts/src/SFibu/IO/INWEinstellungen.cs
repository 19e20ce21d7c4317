/*
 * Holds one read-write string setting and nothing else.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface INWEinstellungen
    {
        string Haushaltsstelle { get ; set ; }
    }
}
