namespace VELVORA.PortalSnExport.Model.PortalSn
{
    /// <summary>
    /// Marks the portal types whose properties CheckForEmptyProperties inspects; the interface
    /// derived from it names those properties.
    /// </summary>
    public interface IEmptyCheckProperties
    {
    }
}
