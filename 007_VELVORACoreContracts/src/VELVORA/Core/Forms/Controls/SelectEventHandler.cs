/*
 * Declares the handler signature for events that carry SelectEventArgs.
 */
namespace VELVORA.Core.Forms.Controls
{
    public delegate void SelectEventHandler(object sender, SelectEventArgs args);
}
