/*
 * Adds two entries to a control's context menu. One passes the control to a setDefault callback,
 * the other calls a removeDefault callback. Each menu item carries the control in its Tag, which
 * tells the set handler which control to pass.
 */
using VELVORA.GEObüro.ML;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class AddStandardwertContextMenuInitializer
    {
        private Action removeDefault;
        private readonly Action<Control> setDefault;

        public AddStandardwertContextMenuInitializer(Control control, Action<Control> setDefault, Action removeDefault)
        {
            this.removeDefault = removeDefault;
            this.setDefault = setDefault;

            MenuItem standardSetzen = new MenuItem(ml.ml_string(2014, "Als Standardwert"), AlsStandard_clicked)
            {
                Tag = control
            };
            MenuItem standardLöschen = new MenuItem(ml.ml_string(2015, "Standardwert löschen"), StandardLöschen_clicked)
            {
                Tag = control
            };
            // Constructed only for its effect on control. The next line reads control.ContextMenu,
            // so it expects this call to have given the control a context menu.
            new Core.Forms.Initializer.ContextMenuInitializer(control);
            control.ContextMenu.MenuItems.AddRange(new MenuItem[] { standardSetzen, standardLöschen });

            // Drops the removeDefault callback once the control is disposed, so this object no
            // longer holds whatever that delegate captures.
            control.Disposed += (_, __) => { this.removeDefault = null; };
        }

        private void AlsStandard_clicked(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            setDefault((Control)menuItem.Tag);
        }

        private void StandardLöschen_clicked(object sender, EventArgs e)
        {
            removeDefault();
        }
    }
}
