namespace VELVORA.Core.IO
{
    /// <summary>
    /// TWAIN item types of capability values.
    /// </summary>
    public enum TwType : short
    {
        Int8 = 0x0000,
        Int16 = 0x0001,
        Int32 = 0x0002,
        UInt8 = 0x0003,
        UInt16 = 0x0004,
        UInt32 = 0x0005,
        Bool = 0x0006,
        Fix32 = 0x0007,
    }
}
