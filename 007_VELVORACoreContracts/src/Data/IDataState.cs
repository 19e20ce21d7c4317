/*
 * Exposes a single read-only DataStates value for the implementing object.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IDataState
    {
        DataStates DataState { get; }
    }
}
