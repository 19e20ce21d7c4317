/*
 * Registers the order-address control's bar and grid with the settings control manager, so they
 * are offered as settings items under a fixed key whenever the manager raises QueryItems.
 */
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.AuftragAdresse;

using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Adresse.Auftrag
{
   public class AdresseAuftragInitSettings
   {
      private readonly AuftragAdresseControl auftragAdresseControl;

      public AdresseAuftragInitSettings(SettingsControlManager settingsControlManager, AuftragAdresseControl auftragAdresseControl)
      {
         // The handler reads auftragAdresseControl only when QueryItems fires, which is after the
         // constructor has assigned it.
         settingsControlManager.QueryItems += (provider) =>
         {
            AddSettingsItems(provider);
         };
         this.auftragAdresseControl = auftragAdresseControl;
      }

      protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
      {
         settingItemProvider.Add(auftragAdresseControl.Bar, auftragAdresseControl.GridControl, "556F0002-49B1-4084-8BB5-B45C6486C169");
      }
   }
}
