/*
 * Contract that runs a merge for the given selection arguments and reports the outcome as a
 * boolean.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMergeService
    {
        bool Merge(ISelectArgs selectArgs);
    }
}
