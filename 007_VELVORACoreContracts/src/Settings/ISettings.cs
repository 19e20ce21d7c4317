/*
 * Exposes one settable Settings value typed as object.
 */
namespace VELVORA.Core.Contracts.Settings
{
    public interface ISettings
    {
        object Settings { get; set; }
    }
}
