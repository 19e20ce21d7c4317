/*
 * Keeps the remembered answer to the "print all" question as a settings item, handing the nullable
 * bool to the settings store on save and taking it back on restore.
 */
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.BL.Drucken
{
    public class DruckAllesOption : ISettingsItem
    {
        public bool? DefaultAllesDrucken { get; set; }
        public string Name => "Antwort DruckeAlles";
        public string Control => nameof(DruckController);
        public object Tag { get; set; }

        public bool CanSaveSettings()
        {
            return true;
        }

        public void RestoreSettings(object data)
        {
            // Any value that is not a boxed bool, null included, restores as null, so
            // StartDruckAll asks the question again.
            DefaultAllesDrucken = data as bool?;
        }

        public object SaveSettings()
        {
            return DefaultAllesDrucken;
        }
    }
}
