/*
 * TWAIN data-group flags, which the Flags attribute lets callers combine bitwise.
 */
using System;

namespace VELVORA.Core.IO
{
    [Flags]
    internal enum TwDG : short
    {
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004,
    }
}
