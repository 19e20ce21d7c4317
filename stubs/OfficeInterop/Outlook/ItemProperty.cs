// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; one property of an item.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ItemProperty
    {
        void Delete();
    }
}
