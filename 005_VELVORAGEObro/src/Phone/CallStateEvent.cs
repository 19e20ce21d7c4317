/*
 * Declares the handler signature for call-state events that carry CallStateEventArgs.
 */
namespace VELVORA.GEObüro.Phone
{
    public delegate void CallStateEventHandler(object sender, CallStateEventArgs args);
}
