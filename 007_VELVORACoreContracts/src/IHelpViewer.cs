/*
 * Declares showing help, showing a specific page by uri, and the HelpFile string.
 */
namespace VELVORA.Core.Contracts
{
    public interface IHelpViewer
    {
        void ShowHelp();

        void ShowHelpPage(string uri);

        string HelpFile { get; }
    }
}
