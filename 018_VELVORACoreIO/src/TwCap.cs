namespace VELVORA.Core.IO
{
    /// <summary>
    /// Capabilities List
    /// </summary>
    /// <remarks> 
    /// Lots of capaps that we don't have constants for because we don't use them. 
    /// Just use the value.
    /// </remarks>
    public enum TwCap : short
    {
        XferCount = 0x0001,
        ICompression = 0x0100,
        IPixelType = 0x0101,
        IUnits = 0x0102,
        IXferMech = 0x0103,
        IXResolution = 0x1118,
        IYResolution = 0x1119,
        SupportedSizes = 0x1122,
    }
}
