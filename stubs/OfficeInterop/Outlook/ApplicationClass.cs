// Stands in for Microsoft.Office.Interop.Outlook.ApplicationClass, the creatable Outlook application: starting it fails
// as it does where Outlook is not installed.
namespace Microsoft.Office.Interop.Outlook
{
    public class ApplicationClass : Application
    {
    }
}
