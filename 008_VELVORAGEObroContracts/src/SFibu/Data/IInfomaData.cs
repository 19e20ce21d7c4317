/*
 * Single lookup from an int argument to an untyped object, which callers must cast.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IInfomaData
    {
        object GetAbgabeart(int auftragsArt) ;
    }
}
