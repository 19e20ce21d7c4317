/*
 * Messages lists the window message ids handled here; Execute takes a message by ref, so it can
 * change that message.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Forms
{
    public interface IWndProc
    {
        int[] Messages { get; }
        void Execute(ref Message m);
    }
}
