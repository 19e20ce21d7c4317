// Stand-in for the TWAIN data source manager: no scanner is reachable here.
using System;
using System.Collections;

namespace VELVORA.Core.IO
{
    /// <summary>
    /// Stand-in for the TWAIN data source manager: no scanner is reachable here, so no source is
    /// ever found, acquiring does nothing and no message belongs to TWAIN.
    /// </summary>
    public class Twain
    {
        public struct WINMSG
        {
            public IntPtr hwnd;
            public int message;
            public IntPtr wParam;
            public IntPtr lParam;
            public int time;
            public int x;
            public int y;
        }

        public bool deviceFound { get; private set; }

        public string SourceName { get; private set; } = "";

        public ArrayList Capabilities { get; } = new ArrayList();

        public void Init(IntPtr hwndParent) => deviceFound = false;

        public bool IsSourceDefined() => deviceFound;

        public void Select() { }

        public bool Acquire(bool showUI) => false;

        public TwainCommand PassMessage(WINMSG msg) => TwainCommand.Not;

        public ArrayList TransferPictures() => new ArrayList();

        public void CloseSrc() { }

        public void Finish() { }
    }
}
