/*
 * Follows ActiveControl through nested containers to the innermost focused control. A
 * non-container input comes back unchanged, and a container with no active control yields null.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Extensions
{
    public static class ControlExtensions
    {
        public static Control FindFocusedControl(this Control control)
        {
            var container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }
    }
}
