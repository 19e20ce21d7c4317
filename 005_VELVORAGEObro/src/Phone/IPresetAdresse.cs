/*
 * Presets a new address from a phone number string.
 */
namespace VELVORA.GEObüro.Phone
{
    public interface IPresetAdresse
    {
        void PresetNewAdresse(string telefonnummer);
    }
}
