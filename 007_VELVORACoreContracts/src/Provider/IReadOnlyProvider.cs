/*
 * Exposes one settable ReadOnly flag, with no other members.
 */
namespace VELVORA.Core.Contracts.Provider
{
    public interface IReadOnlyProvider
    {
        bool ReadOnly { get; set; }
    }

}
