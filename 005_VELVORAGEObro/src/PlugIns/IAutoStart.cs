/*
 * Exposes a read-only AutoStart flag for plugins.
 */
namespace VELVORA.GEObüro.Plugins
{
    public interface IAutoStart
    {
        bool AutoStart { get; }
    }
}
