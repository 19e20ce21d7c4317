// Stands in for Win32Mapi.Mapi, the Simple MAPI wrapper: plain, no mail program behind it. Handing a mail on fails as
// Simple MAPI does where no mail program is set up.
using System;
using VELVORA.Core.Contracts;

namespace Win32Mapi
{
    public class Mapi : IMapi
    {
        public void Logon(IntPtr hwnd)
        {
        }

        public void Logoff()
        {
        }

        public void Reset()
        {
        }

        public void AddRecip(string name, string addr, MapiRecipientType type)
        {
        }

        public void Attach(string filepath)
        {
        }

        public bool Send(string sub, string txt, bool bearbeiten)
        {
            throw new MapiException("Es ist kein MAPI-fähiges E-Mail-Programm als Standard eingerichtet.");
        }

        public class MapiException : Exception
        {
            public MapiException(string message) : base(message)
            {
            }
        }
    }
}
