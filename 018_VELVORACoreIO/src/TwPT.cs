namespace VELVORA.Core.IO
{
    /// <summary>
    /// TWAIN Pixeltype
    /// </summary>
    public enum TwPT : short
    {
        BW = 0x0000,
        GRAY = 0x0001,
        RGB = 0x0002,
    }
}
