/*
 * Declares starting by name with optional arguments and a nullable docId.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface IProcessService
    {
        void Start(string name, string arguments = null, int? docId = null);
    }
}
