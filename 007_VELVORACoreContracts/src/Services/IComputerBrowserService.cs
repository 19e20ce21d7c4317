/*
 * Declares a dialog with a settable path, display name and title; ShowDialog returns bool.
 */
namespace VELVORA.Core.Contracts.Services
{
    public interface IComputerBrowserService
    {
        string Path { get; set; }
        string DisplayName { get; set; }
        string Title { get; set; }
        bool ShowDialog();
    }
}
