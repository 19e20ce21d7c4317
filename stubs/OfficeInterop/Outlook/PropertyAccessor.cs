// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; sets MAPI properties of an item.
namespace Microsoft.Office.Interop.Outlook
{
    public interface PropertyAccessor
    {
        void SetProperty(string SchemaName, object Value);
    }
}
