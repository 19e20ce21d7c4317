/*
 * Declares Teile taking a start message, a name, a nullable id and an optional description.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface ITeilenService
    {
        void Teile(string startMessage, string name, int? id, string description = null);
    }
}
