/*
 * Declares the same single DataTable factory signature as IAkdfData, as a separate type.
 */
using System.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IHiz2Data
    {
        DataTable CreateAbgabeartTable() ;
    }
}
