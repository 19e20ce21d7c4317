/*
 * Collects settings items, then reads or writes them as a group.
 */
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.GEObüro.Contracts
{
    public interface IDruckOptionSettings
    {
        void AddSettingsItem(ISettingsItem item);
        void Read();
        void Write();
    }
}
