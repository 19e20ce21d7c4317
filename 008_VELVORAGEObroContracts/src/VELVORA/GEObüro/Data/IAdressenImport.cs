/*
 * Find takes one DataRow and returns an int array.
 */
using System.Data ;

namespace VELVORA.GEObüro.Data
{
    public interface IAdressenImport
    {
        int[] Find(DataRow Adresse) ;
    }
}
