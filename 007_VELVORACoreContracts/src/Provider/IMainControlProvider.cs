/*
 * Exposes the main WinForms Control of the implementing object.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Contracts.Provider
{
    public interface IMainControlProvider
    {
        Control MainControl { get; }
    }
}
