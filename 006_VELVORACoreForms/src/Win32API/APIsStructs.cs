using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Structures passed to the API calls.
    /// </summary>
    public class APIsStructs
    {
        /// <summary>
        /// The version of a DLL, as DllGetVersion fills it: the plain version information followed
        /// by flags and the full version number.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DLLVERSIONINFO2
        {
            public DLLVERSIONINFO info1;
            public int dwFlags;
            public ulong ullVersion;
        }
    }
}
