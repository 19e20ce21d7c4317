namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// A plug-in that PlugInLoader loads from the module folder.
    /// </summary>
    public interface ILoadable
    {
    }
}
