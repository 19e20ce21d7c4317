using System.Globalization;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace VELVORA.Tests
{
    /// <summary>
    /// The program runs in German, and MultiLang.ml returns its texts only under de-DE: every test
    /// thread starts in that culture.
    /// </summary>
    internal static class GermanCulture
    {
        [ModuleInitializer]
        internal static void Set()
        {
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("de-DE");
        }
    }
}
