/*
 * Exposes an untyped DataSource plus separate Clear and Reset operations.
 */
namespace VELVORA.GEObüro.Data
{
    public interface IDataFilter
    {
        object DataSource { get ; }

        void Clear() ;

        void Reset() ;
    }
}
