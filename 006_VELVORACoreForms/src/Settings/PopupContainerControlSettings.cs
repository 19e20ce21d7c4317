using System;
using System.Drawing;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// The stored size of the panel that a popup edit drops down.
    /// </summary>
    [Serializable]
    public class PopupContainerControlSettings
    {
        public PopupContainerControlSettings(Size size)
        {
            Size = size;
        }

        public Size Size { get; }
    }
}
