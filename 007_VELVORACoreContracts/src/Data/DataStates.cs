/*
 * Enumerates three row states; New is first, so default(DataStates) is New.
 */
namespace VELVORA.Core.Contracts.Data
{
    public enum DataStates
    {
        New,
        Modified,
        Unchanged
    }
}
