/*
 * Bit flags choosing borders; All equals 15, all four combined.
 */
using System;

namespace VELVORA.Core.Forms.Controls
{
    [Flags]
    public enum AllowedBorders
    {
        None = 0,
        Top = 1,
        Left = 2,
        Bottom = 4,
        Right = 8,
        All = Top | Left | Bottom | Right
    }
}
