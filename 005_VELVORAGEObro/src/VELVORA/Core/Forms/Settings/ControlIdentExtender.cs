using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Settings
{
    /// <summary>
    /// Names the controls of a view whose settings are stored, each by the key it is stored under.
    /// </summary>
    public class ControlIdentExtender : Component
    {
        public Dictionary<Control, string> Identifier { get; } = new Dictionary<Control, string>();
    }
}
