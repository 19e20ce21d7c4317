using System.ComponentModel;
using System.Diagnostics;

namespace System.Windows.Forms
{
    /// <summary>
    /// Tells whether the code runs inside the forms designer, where controls skip their runtime setup.
    /// </summary>
    public static class Designer
    {
        public static bool DesignMode =>
            LicenseManager.UsageMode == LicenseUsageMode.Designtime
            || Process.GetCurrentProcess().ProcessName.Equals("devenv", StringComparison.OrdinalIgnoreCase);
    }
}
