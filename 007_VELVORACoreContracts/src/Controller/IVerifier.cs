/*
 * Declares a single parameterless Verify step with no result or other members.
 */
namespace VELVORA.Core.Contracts.Controller
{
    public interface IVerifier
    {
        void Verify();
    }
}
