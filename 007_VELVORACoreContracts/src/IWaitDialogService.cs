/*
 * Declares showing a wait form for a file name, with a settable title and description.
 */
namespace VELVORA.Core.Contracts
{
    public interface IWaitDialogService
    {
        void ShowWaitForm(string fileName);
        string Description { get; set; }
        string Title { get; set; }

    }

}
