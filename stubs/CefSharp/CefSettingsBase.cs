// Stands in for CefSharp (CefSharp.CefSettingsBase): plain, no browser behind it; the settings the browser is started with.
using System.Collections.Generic;

namespace CefSharp
{
    public abstract class CefSettingsBase
    {
        public string CachePath { get; set; }
        public bool IgnoreCertificateErrors { get; set; }
        public LogSeverity LogSeverity { get; set; }
        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        /// <summary>Starts the browser without the graphics card.</summary>
        public void DisableGpuAcceleration()
        {
            CefCommandLineArgs["disable-gpu"] = "1";
        }
    }
}
