// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; starting Outlook fails as it does where
// Outlook is not installed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        public Application()
        {
            throw new COMException("Outlook ist nicht installiert.", unchecked((int)0x80040154));
        }

        public object CreateItem(OlItemType itemType)
        {
            throw new COMException("Outlook ist nicht installiert.", unchecked((int)0x80040154));
        }

        public NameSpace GetNamespace(string Type)
        {
            throw new COMException("Outlook ist nicht installiert.", unchecked((int)0x80040154));
        }

        public Explorer ActiveExplorer()
        {
            throw new COMException("Outlook ist nicht installiert.", unchecked((int)0x80040154));
        }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public string Version { get; }
    }
}
