/*
 * Ties a toggle button to one map provider. The button is enabled when the command can run for
 * that provider, and checking it runs the command. The controller's SelectedProviderChanged keeps
 * the checked state in line with the selected provider. A context menu on the button clears the
 * provider's map cache and opens only while the button is checked.
 */
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.GeoMap;
using VELVORA.Ressource;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class ProviderButtonInitializer
    {
        private readonly DevExpress.XtraEditors.CheckButton button;
        private readonly ICommand command;
        private readonly VisualisierenController controller;
        private readonly AvailableMapsProvider mapProvider;

        public ProviderButtonInitializer(DevExpress.XtraEditors.CheckButton button, AvailableMapsProvider mapProvider, ICommand command, VisualisierenController controller)
        {
            this.command = command;
            this.mapProvider = mapProvider;
            this.button = button;
            this.controller = controller;
            // Enablement is decided once here and is not re-evaluated anywhere else in this class.
            button.Enabled = command.CanExecute(mapProvider);

            button.CheckedChanged += button_CheckedChanged;
            controller.SelectedProviderChanged += controller_SelectedProviderChanged;

            AddContextMenuForClearCache(button);
        }

        private void AddContextMenuForClearCache(DevExpress.XtraEditors.CheckButton button)
        {
            button.ContextMenuStrip = new ContextMenuStrip();
            button.ContextMenuStrip.Opening += ContextMenuStrip_Opening_HideIfNotChecked;

            ToolStripItem item = button.ContextMenuStrip.Items.Add("Kartendarstellung reparieren");
            item.Image = Icons16.Toolbox_16x16;
            item.Click += MenuItem_Click_ClearCache;
        }

        private void ContextMenuStrip_Opening_HideIfNotChecked(object sender, CancelEventArgs e)
        {
            // Cancelling Opening keeps the menu closed on an unchecked button, so this menu can
            // only clear the cache of the active provider.
            e.Cancel = !button.Checked;
        }

        private void MenuItem_Click_ClearCache(object sender, EventArgs e)
        {
            controller.ClearCache(mapProvider);
        }

        private void button_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking does nothing; only a change to checked runs the command.
            if (button.Checked) command.Execute(mapProvider);
        }

        private void controller_SelectedProviderChanged(object sender, EventArgs e)
        {
            // Checks the button when this instance's provider is the selected one and unchecks it
            // otherwise.
            button.Checked = controller.SelectedProvider == mapProvider;
        }
    }
}
