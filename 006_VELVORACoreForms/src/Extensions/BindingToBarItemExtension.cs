/*
 * Connects a bar button to a command through a BarItemCommandInitializer; the instance is
 * discarded, so its constructor does the wiring.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.Core.Forms.Extensions
{
    public static class BindingToBarItemExtension
    {
        public static void BindTo(this BarButtonItem item, IDefaultCommand command)
        {
            new BarItemCommandInitializer(item, command, null);
        }
    }
}
