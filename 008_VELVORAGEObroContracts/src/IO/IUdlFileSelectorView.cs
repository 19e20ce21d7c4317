namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// Lets the user choose one of several udl files.
    /// </summary>
    public interface IUdlFileSelectorView
    {
        string GetUdlFile(string[] udlFiles);
    }
}
