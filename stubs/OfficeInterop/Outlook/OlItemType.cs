// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the kinds of item Outlook creates.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem,
        olContactItem,
        olPostItem
    }
}
