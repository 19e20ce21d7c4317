/*
 * Loads default settings for a settings store from an embedded resource named after the store. It
 * deserializes the resource with BinarySerializer and assigns the result as the store's
 * DefaultSettings. All of this happens in the constructor. Any exception, such as from a missing
 * resource, is swallowed and the defaults stay unchanged.
 */
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Data;
using System.Reflection;

namespace VELVORA.GEObüro.Settings
{
    public class PredefinedStoreSettings
    {
        public PredefinedStoreSettings(ISettingsController settingsController)
        {
            // Store.Name is read outside the try, so a failure there is not swallowed.
            var name = settingsController.Store.Name;

            try
            {
                var buffer = ReadBuffer(name);

                var settingsData = Deserialize(buffer);

                SetDefaultValue(settingsController, settingsData);
            }
            catch
            {
            }
        }

        private void SetDefaultValue(ISettingsController settingsController, object o)
        {
            settingsController.Store.DefaultSettings = o;
        }

        private object Deserialize(byte[] buffer)
        {
            return new BinarySerializer().Deserialize(buffer);
        }

        private byte[] ReadBuffer(string name)
        {
            var assembly = Assembly.GetAssembly(GetType());

            // For a store named "X" the resource is
            // "VELVORA.GEObüro.Data.DefaultSettings.X.settings".
            var stream = assembly.GetManifestResourceStream($"VELVORA.GEObüro.Data.DefaultSettings.{name}.settings");

            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);

            return buffer;
        }
    }
}
