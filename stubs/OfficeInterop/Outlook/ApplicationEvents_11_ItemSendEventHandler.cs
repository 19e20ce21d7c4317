// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the handler of the event Outlook raises
// when it sends an item.
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
}
