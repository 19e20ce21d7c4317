using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Where a form stands: its normal bounds, its window state and whether it floats.
    /// </summary>
    [Serializable]
    public class FormSettings
    {
        public FormSettings()
        {
        }

        /// <summary>
        /// Reads the older form of the settings, an array holding the location, the size and the
        /// window state; each value is recognised by its type.
        /// </summary>
        public FormSettings(object[] values)
        {
            foreach (var value in values)
            {
                switch (value)
                {
                    case Point location: Location = location; break;
                    case Size size: Size = size; break;
                    case Rectangle bounds: Location = bounds.Location; Size = bounds.Size; break;
                    case FormWindowState state: WindowState = state; break;
                }
            }
        }

        public Point Location { get; set; }

        public Size Size { get; set; }

        public FormWindowState WindowState { get; set; }

        public bool IsFloating { get; set; }
    }
}
