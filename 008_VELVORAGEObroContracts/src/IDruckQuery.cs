/*
 * Print-list select query with a settable selected user id.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IDruckQuery : ISelectQuery
    {
        int SelectedUserId { get; set; }
        int GEObüroUserId { get; }
    }
}
