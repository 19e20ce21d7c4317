using VELVORA.Core.Forms;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// A form without a settings controller has nothing to restore.
    /// </summary>
    public class VELVORAFormTests
    {
        [Fact]
        public void AForcedRestoreWithoutSettingsControllerDoesNothing()
        {
            using (var form = new VELVORAForm())
            {
                form.ForceRestoreSettings();

                Assert.Null(form.SettingsController);
            }
        }
    }
}
