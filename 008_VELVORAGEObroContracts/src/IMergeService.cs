/*
 * One-method contract: Merge takes ISelectArgs and returns a bool.
 */
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Contracts
{
    public interface IMergeService
    {
        bool Merge(ISelectArgs selectArgs);
    }
}
