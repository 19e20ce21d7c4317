/*
 * Checks that a control managed by SettingsControlManager reports its settings to the form's
 * provider when its parent panel is placed on the form later.
 */
using System.Windows.Forms;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Settings;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// A control with its own settings registers the settings of its form once it stands on one.
    /// </summary>
    public class SettingsControlManagerTests
    {
        private class SettingsForm : Form, ISettingsControllerProvider
        {
            public ISettingsController SettingsController { get; set; }
        }

        [Fact]
        public void SteuerelementInEinemContainer_DerSpaeterAufDieFormKommt_MeldetDieFormEinstellungen()
        {
            // The fake records the names of the calls made on the provider, and the assertion
            // reads them.
            var provider = Fake<ISettingItemProvider>.Of(out var fake);
            using (var form = new SettingsForm { SettingsController = Fake<ISettingsController>.Of(("SettingItemProvider", provider)) })
            {
                var control = new UserControl();
                var manager = new SettingsControlManager(control);
                var panel = new Panel();
                // The control is added to the panel first, so it stands on no form yet at that
                // point.
                panel.Controls.Add(control);

                form.Controls.Add(panel);

                Assert.Contains("AddSettingItem", fake.Calls);
            }
        }
    }
}
