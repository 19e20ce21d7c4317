using System.Globalization;
using System.Threading;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Initializer;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A time typed as "HH:mm" is kept as typed, whatever time separator the culture has; the
    /// mask always types a colon.
    /// </summary>
    public class RepositoryItemTextEditTimeInitializerTests
    {
        [Fact]
        public void AFullTimeStaysUnderACultureWithAnotherTimeSeparator()
        {
            var culture = (CultureInfo)CultureInfo.GetCultureInfo("de-DE").Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            var before = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                using (var edit = new TextEdit())
                {
                    new RepositoryItemTextEditTimeInitializer().Init(edit.Properties, typeof(string));
                    edit.EditValue = "12:30";

                    edit.DoValidate();

                    Assert.Equal("12:30", edit.EditValue);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }
    }
}
