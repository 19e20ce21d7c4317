using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Cross Reference (XR-API)
    /// </summary>
    public class APIsComctl32
    {
        /// <summary>
        /// API-Zugriff auf DLLVERSIONINFO2 
        /// </summary>
        /// <param name="pdvi">Zeiger auf DLLVERSIONINFO2 Struktur</param>
        [DllImport("Comctl32.dll", CharSet = CharSet.Auto)]
        private static extern int DllGetVersion(ref APIsStructs.DLLVERSIONINFO2 pdvi);

        /// <summary>
        /// Lesen der Major Version der Comctl32(.dll)
        /// </summary>
        public static int GetMajorVersion()
        {
            APIsStructs.DLLVERSIONINFO2 versionInformation = new APIsStructs.DLLVERSIONINFO2();
            // cbSize has to be set before the call, because the DLL uses it to decide which
            // structure version to fill.
            versionInformation.info1.cbSize = Marshal.SizeOf(typeof(APIsStructs.DLLVERSIONINFO2));
            // The return code is ignored; if the call fails, the major version read below stays 0.
            DllGetVersion(ref versionInformation);

            return versionInformation.info1.dwMajorVersion;
        }
    }
}
