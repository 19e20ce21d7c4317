/*
 * Declares typed input with a title, text, a force flag and a default value.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface IInputService<T>
    {
        T Input(string titel, string text, bool force = false, T defaultValue = default(T));
    }
}
