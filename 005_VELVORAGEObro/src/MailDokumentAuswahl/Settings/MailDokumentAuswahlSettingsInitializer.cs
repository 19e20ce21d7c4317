/*
 * Ties the mail document selection form to the settings controller, registering the form under one
 * fixed id.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.MailDokumentAuswahl.Settings
{
    public class MailDokumentAuswahlSettingsInitializer
    {
        public MailDokumentAuswahlSettingsInitializer(MailDokumentAuswahlForm form, ISettingsController settingsController)
        {
            var rsi = new FormSettingsInitializer(form, "D9A8EC62-4690-4F6B-9D97-F209B9D20CB6", settingsController);
            // The document grid view is added with its own fixed id, separate from the form's.
            rsi.SettingsController.SettingItemProvider.Add(form.GridViewDokumente, "71C2F624-3C52-424D-B979-EE5181853081");
        }
    }
}
