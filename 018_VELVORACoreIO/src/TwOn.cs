/*
 * Kinds of TWAIN capability containers; DontCare has the value -1.
 */
namespace VELVORA.Core.IO
{
    internal enum TwOn : short
    {
        Array = 0x0003,
        Enum = 0x0004,
        One = 0x0005,
        Range = 0x0006,
        DontCare = -1
    }
}
