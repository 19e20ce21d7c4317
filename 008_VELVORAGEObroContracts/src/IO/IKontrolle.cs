namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The licence control of an installation.
    /// </summary>
    public interface IKontrolle
    {
    }
}
