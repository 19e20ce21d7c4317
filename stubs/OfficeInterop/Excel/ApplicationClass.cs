// Stands in for Microsoft.Office.Interop.Excel: plain, no Excel behind it; starting Excel fails as it does where Excel
// is not installed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            throw new COMException("Excel ist nicht installiert.", unchecked((int)0x80040154));
        }

        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
        public string Version { get; } = "";
    }
}
