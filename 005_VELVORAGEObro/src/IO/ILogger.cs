/*
 * Writes a log entry made of an action and a text.
 */
namespace VELVORA.GEObüro.IO
{
    public interface ILogger
    {
        void Write(string action, string text);
    }
}
