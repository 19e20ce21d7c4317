namespace VELVORA.Core.Forms.Components
{
    /// <summary>
    /// The data entity that a committed grid cell belongs to.
    /// </summary>
    public interface IDataEntityConstantsProvider
    {
    }
}
