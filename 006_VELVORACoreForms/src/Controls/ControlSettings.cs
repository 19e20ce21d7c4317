using System;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The stored settings of a control; each kind of control stores its own derived class.
    /// </summary>
    [Serializable]
    public class ControlSettings
    {
        public string Version { get; set; }
    }
}
