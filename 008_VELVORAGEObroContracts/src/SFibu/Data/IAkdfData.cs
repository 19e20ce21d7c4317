/*
 * Data access contract that returns one System.Data DataTable from CreateAbgabeartTable.
 */
using System.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IAkdfData
    {
        DataTable CreateAbgabeartTable() ;
    }
}
