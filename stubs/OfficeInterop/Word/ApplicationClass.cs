// Stands in for Microsoft.Office.Interop.Word: plain, no Word behind it; starting Word fails as it does where Word
// is not installed.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : Application
    {
        /// <summary>
        /// Always throws, so no instance ever exists; the real class starts Word.
        /// </summary>
        public ApplicationClass()
        {
            throw new COMException("Word ist nicht installiert.", unchecked((int)0x80040154));
        }

        public Documents Documents { get; } = new Documents();

        public Document ActiveDocument => null;

        public string ActivePrinter { get; set; }

        public Application Application => this;

        public Options Options { get; } = new Options();

        public WdWindowState WindowState { get; set; }

        public string Version => string.Empty;

        public bool Visible { get; set; }

        public Selection Selection => null;

        public Template NormalTemplate => null;

        public void Activate()
        {
        }

        /// <summary>
        /// Runs no macro and returns null; Word runs the named macro.
        /// </summary>
        public object Run(string macroName,
            ref object varg1, ref object varg2, ref object varg3, ref object varg4, ref object varg5,
            ref object varg6, ref object varg7, ref object varg8, ref object varg9, ref object varg10,
            ref object varg11, ref object varg12, ref object varg13, ref object varg14, ref object varg15,
            ref object varg16, ref object varg17, ref object varg18, ref object varg19, ref object varg20,
            ref object varg21, ref object varg22, ref object varg23, ref object varg24, ref object varg25,
            ref object varg26, ref object varg27, ref object varg28, ref object varg29, ref object varg30)
        {
            return null;
        }

        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }
    }
}
