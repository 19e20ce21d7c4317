/*
 * Builds a context menu of DruckController commands for a lookup editor and opens it from an added
 * Combo button or as the editor's own context menu. Each entry runs a controller command and keeps
 * its Enabled state in step with the command's CanExecute. Every time the menu opens, it calls
 * DruckJobEditing and rebuilds the trailing user submenu; closing the menu calls DruckJobEdited.
 * The user submenu appears only when the current rights are not limited to owned print jobs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.Ressource;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Drucken.Forms
{
    class DruckControllerButtonContextMenuInitializer
    {
        readonly DruckController controller;
        readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
        /// <summary>
        /// Created once in BuildContextMenu, then removed from and re-added to the end of the menu
        /// by AdjustUsersMenuItem.
        /// </summary>
        ToolStripSeparator benutzerSeperator;
        ToolStripMenuItem benutzerItem;

        /// <summary>
        /// Captions for the three status entries.
        /// </summary>
        string ZURÜCKGESTELLT = ml.ml_string(4608, "Zurückgestellt");
        string BEREIT = ml.ml_string(4609, "Bereit");
        string ERLEDIGT = ml.ml_string(4610, "Erledigt");

        public DruckControllerButtonContextMenuInitializer(RepositoryItemLookUpEditBase item, DruckController controller)
        {
            this.controller = controller;

            EditorButton button = new EditorButton(ButtonPredefines.Combo);
            item.Buttons.Add(button);
            // The Combo button and the editor's context menu both open the same strip.
            item.ButtonClick += Item_ButtonClick;
            item.ContextMenuStrip = contextMenu;

            BuildContextMenu();


            // The user list is rebuilt on every opening, after the controller has been told that
            // editing began.
            contextMenu.Opening += (_, __) => { this.controller.DruckJobEditing(); AdjustUsersMenuItem(); };
            contextMenu.Closed += (_, __) => this.controller.DruckJobEdited();
        }

        private void Item_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Combo)
            {
                // Shown at (Width, 0) relative to the editor, which is its top-right corner; a 200
                // px wide editor places the menu at (200, 0).
                var edit = (LookUpEditBase)sender;
                int width = edit.Width;
                contextMenu.Show(edit, new System.Drawing.Point(width, 0));
            }
        }

        /// <summary>
        /// The optional value is evaluated lazily and passed to both Execute and CanExecute; with
        /// no value, both receive null.
        /// </summary>
        private ToolStripItem CreateToolStripItem(string caption, DefaultCommand command, System.Drawing.Image image = null, Func<object> value = null)
        {
            var item = new ToolStripMenuItem(caption, image, (_, __) => command.Execute(value?.Invoke()));

            // Enabled is set now and again on every CanExecuteChanged. The handler is removed when
            // the item is disposed, so the command stops calling into it.
            void makeEnabled() => item.Enabled = command.CanExecute(value?.Invoke());
            EventHandler onCanExecuteChanged = (_, __) => makeEnabled();
            command.CanExecuteChanged += onCanExecuteChanged;
            item.Disposed += (_, __) => command.CanExecuteChanged -= onCanExecuteChanged;
            makeEnabled();

            return item;
        }

        private void BuildContextMenu()
        {
            contextMenu.Items.Clear();

            benutzerSeperator = new ToolStripSeparator();
            benutzerItem = new ToolStripMenuItem(ml.ml_string(1251, "Benutzer"), Icons16.Users_View_16x16);

            var items = new ToolStripItem[]
            {
                    CreateToolStripItem(ml.ml_string(210, "Bearbeiten"), controller.EditCommand, Icons16.Print_Edit_16x16),
                    CreateToolStripItem(ml.ml_string(1154, "Drucken"), controller.DruckCommand, Icons16.Print_gelb_16x16),
                    CreateToolStripItem("Alle bereiten drucken", controller.DruckAllCommand, Icons16.Print_rot_16x16),
                    new ToolStripSeparator(),
                    CreateToolStripItem("Stopp", controller.DruckStopCommand, Icons16.Timer_Stop_16x16),
                    CreateToolStripItem("Aktualisieren", controller.AktualisierenCommand, Icons16.Aktualisieren_16x16),
                    CreateToolStripItem("Druckliste", controller.ShowDrucklisteCommand, Icons16.Print_Details_16x16),
                    new ToolStripSeparator(),
                    CreateToolStripItem(BEREIT, controller.SetStatusBereitCommand, DruckStatusImageProvider.GetImageFor(DruckStatus.Bereit), () => DruckStatus.Bereit),
                    CreateToolStripItem(ZURÜCKGESTELLT, controller.SetStatusZurückgestelltCommand, DruckStatusImageProvider.GetImageFor(DruckStatus.Zurückgestellt), () => DruckStatus.Zurückgestellt),
                    CreateToolStripItem(ERLEDIGT, controller.SetStatusErledigtCommand, DruckStatusImageProvider.GetImageFor(DruckStatus.Erledigt), () => DruckStatus.Erledigt)
            }.Where(i => i != null).ToArray();

            contextMenu.Items.AddRange(items);

            AdjustUsersMenuItem();
        }

        /// <summary>
        /// Removing both entries first keeps a single separator and user entry, always placed at
        /// the end of the menu.
        /// </summary>
        private void AdjustUsersMenuItem()
        {
            if (contextMenu.Items.Contains(benutzerItem))
            {
                contextMenu.Items.Remove(benutzerSeperator);
                contextMenu.Items.Remove(benutzerItem);
            }

            if (!GEObüroMain.meineRechte.OwnedPrintjobsOnly)
            {
                contextMenu.Items.Add(benutzerSeperator);
                contextMenu.Items.Add(benutzerItem);

                // Old entries are disposed before the clear, which also detaches their
                // CanExecuteChanged handlers.
                foreach (var oldItem in benutzerItem.DropDown.Items.Cast<ToolStripItem>().ToList())
                    oldItem.Dispose();
                benutzerItem.DropDown.Items.Clear();

                foreach (var user in controller.GetUsers())
                {
                    // Each entry runs SwitchUserCommand with its own user's key, because a foreach
                    // variable is a fresh variable per iteration for the lambda to capture.
                    var item = CreateToolStripItem(user.Value, controller.SwitchUserCommand, VELVORA.Ressource.Icons16.User_Red_16x16, () => user.Key);

                    if (item != null)
                    {
                        benutzerItem.DropDown.Items.Add(item);
                        item.Tag = user.Key;

                        // The entry for the controller's current user is shown in bold.
                        if (user.Key == controller.UserId)
                        {
                            item.Font = new System.Drawing.Font(item.Font, item.Font.Style | System.Drawing.FontStyle.Bold);
                        }
                    }
                }
            }
        }
    }
}
