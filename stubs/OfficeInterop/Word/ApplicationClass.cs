// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; starting Word fails as it does where Word
// is not installed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            throw new COMException("Word ist nicht installiert.", unchecked((int)0x80040154));
        }

        public Documents Documents { get; } = new Documents();

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }
}
