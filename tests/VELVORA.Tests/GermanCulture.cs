using System.Globalization;
using System.Reflection;
using System.Threading;
using Xunit.Sdk;

[assembly: VELVORA.Tests.GermanCulture]
// Mono's Windows Forms and libgdiplus do not bear forms used from several threads at once: one test class after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VELVORA.Tests
{
    /// <summary>
    /// The program runs in German, and MultiLang.ml returns its texts only under de-DE: every test
    /// runs in that culture, whichever of the runner's threads it runs on.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    internal sealed class GermanCultureAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
        }
    }
}
