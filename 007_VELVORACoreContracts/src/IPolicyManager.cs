/*
 * Declares selecting an IPolicy for a given value.
 */
namespace VELVORA.Core.Contracts
{
    public interface IPolicyManager
    {
        IPolicy GetPolicyBy(object value);
    }
}
