/*
 * Combines a select query and a settable id with an int id array and a selection mode.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IIdSelectionsQuery : ISelectQuery, IIdSupporting
    {
        int[] Ids { get; }
        SelectionType SelectionMode { get; }
    }

}
