/*
 * Exposes one read-only ISettingsController, with no other members.
 */
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Forms
{
    public interface ISettingsControllerProvider
    {
        ISettingsController SettingsController { get; }
    }
}
