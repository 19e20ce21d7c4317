/*
 * Sequential struct packed to 2 bytes, pairing an event pointer with a message code.
 */
using System;
using System.Runtime.InteropServices;

namespace VELVORA.Core.IO
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct TwEvent
    {
        public IntPtr EventPtr;
        public short Message;
    }
}
