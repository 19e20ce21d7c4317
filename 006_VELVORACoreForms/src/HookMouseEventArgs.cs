/*
 * Immutable event data for a hooked mouse action: which action happened and where, both fixed at
 * construction.
 */
using System;
using System.Drawing;

namespace VELVORA.Core.Forms
{
    public class HookMouseEventArgs : EventArgs
    {

        public Point Location { get; }

        public MouseAction MouseAction { get; }

        public HookMouseEventArgs(MouseAction mouseAction, Point location)
        {
            MouseAction = mouseAction;
            Location = location;
        }
    }
}
