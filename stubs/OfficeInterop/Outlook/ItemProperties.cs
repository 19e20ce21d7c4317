// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the properties of an item.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ItemProperties
    {
        ItemProperty this[object Index] { get; }
    }
}
