/*
 * Bundles a SelectionType mode, an array of ids and a foreign-key column name for selection by id.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using VELVORA.Core.Contracts.Data;

    public interface IIdSelections
    {
        SelectionType SelectionMode { get; }

        int[] Ids { get; }

        string FkColumnName { get; }
    }
}
