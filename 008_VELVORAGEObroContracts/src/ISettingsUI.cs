/*
 * One-method contract: ShowEinstellungen takes no arguments and returns nothing.
 */
namespace VELVORA.GEObüro.Contracts
{
    public interface ISettingsUI
    {
        void ShowEinstellungen();
    }
}
