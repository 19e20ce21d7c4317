using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// Under a UI culture other than de-DE, ml reads each text from the assembly's MultiLang
    /// resources, which hold the German texts (German is the base language).
    /// </summary>
    public class MultiLangTests
    {
        [Fact]
        public void UnderAnotherCultureTheTextsComeFromTheGermanResources()
        {
            // ml decides once, when it is first used, whether it translates: a fresh application
            // domain starts it under en-US
            var domain = AppDomain.CreateDomain("en-US", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(ReadToolTipsUnderEnglish);

                Assert.Equal(
                    new[] { "Schriftart", "Fett", "Kursiv", "Unterstrichen", "Durchgestrichen", "Schriftfarbe", "Linksbündig", "Zentriert", "Rechtsbündig", "Aufzählungszeichen", "Einzug verkleinern", "Einzug vergrößern" },
                    (string[])domain.GetData("tips"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadToolTipsUnderEnglish()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            try
            {
                var box = new RtfTextBox();
                var toolBar = box.Controls.OfType<ToolBar>().Single();
                AppDomain.CurrentDomain.SetData("tips", toolBar.Buttons.Cast<ToolBarButton>().Select(b => b.ToolTipText).ToArray());
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
