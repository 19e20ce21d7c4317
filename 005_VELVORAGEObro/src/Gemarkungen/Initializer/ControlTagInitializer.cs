/*
 * Assigns one shared tag object to every control passed in; the instance keeps no state.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    internal class ControlTagInitializer
    {
        public ControlTagInitializer(object tag, params Control[] controls)
        {
            foreach (var control in controls)
                control.Tag = tag;
        }
    }
}
