/*
 * Contract with one parameterless ShowEinstellungen call that returns nothing.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface ISettingsUI
    {
        void ShowEinstellungen();
    }
}
