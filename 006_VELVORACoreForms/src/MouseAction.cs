/*
 * Mouse actions a hook reports: none, button down, up, or double-click.
 */
namespace VELVORA.Core.Forms
{
    public enum MouseAction
    {
        None,
        Down,
        Up,
        DblClk
    }
}
