/*
 * Binds a check button to one map type. The button is enabled only while the command can execute
 * for that map type, and this is rechecked whenever the controller's provider changes. Checking
 * the button executes the command with its map type, and a map-type change on the controller
 * checks only the button whose map type matches.
 */
using System.Windows.Input;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Controller;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    internal class MapTypeButtonInitializer
    {
        private readonly CheckButton button;

        private readonly ICommand command;
        private readonly VisualisierenController controller;
        private readonly GeoMap.MapTypes mapType;

        public MapTypeButtonInitializer(CheckButton button, GeoMap.MapTypes mapType, ICommand command,
            VisualisierenController controller)
        {
            this.command = command;
            this.mapType = mapType;
            this.button = button;
            this.controller = controller;
            button.Enabled = command.CanExecute(mapType);
            button.CheckedChanged += button_CheckedChanged;
            controller.SelectedMapTypeChanged += controller_SelectedMapTypeChanged;
            controller.SelectedProviderChanged += controller_SelectedProviderChanged;
        }

        private void controller_SelectedProviderChanged(object sender, System.EventArgs e)
        {
            button.Enabled = command.CanExecute(mapType);
        }

        private void button_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking runs nothing; only a change to the checked state executes the command.
            if (button.Checked)
            {
                command.Execute(mapType);
            }
        }

        private void controller_SelectedMapTypeChanged(object sender, System.EventArgs e)
        {
            button.Checked = (controller.SelectedMapType == mapType);
        }
    }
}
