/*
 * Select query contract that adds an AuftragsartId to ISelectQuery.
 */
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.Auftragsart
{
    public interface IAuftragsartSelectQuery : Core.Contracts.Data.ISelectQuery
    {
        int AuftragsartId { get; set; }
    }
}
