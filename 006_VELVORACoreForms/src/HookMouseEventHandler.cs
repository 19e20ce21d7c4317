/*
 * Event signature delivering HookMouseEventArgs for hooked mouse actions.
 */
namespace VELVORA.Core.Forms
{
    public delegate void HookMouseEventHandler(object sender, HookMouseEventArgs args);
}
