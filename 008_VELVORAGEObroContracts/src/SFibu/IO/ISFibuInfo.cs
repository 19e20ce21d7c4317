/*
 * Exposes a single string getter, GetBuchzeichen, which takes no arguments.
 */
using SFIBUFormat = VELVORA.GEObüro.Contracts.SFibu.IO.SFIBUFormat;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
    public interface ISFibuInfo
    {
        string GetBuchzeichen() ;
    }
}
