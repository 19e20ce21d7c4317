/*
 * Builds the "Adressen" section of a grid context menu: open one address, two contact-data
 * submenus, address labels, archiving, anonymising and deletion. Each entry wraps one of the
 * constructor delegates in a command. Its enabled state combines the optional canExecute gate,
 * treated as true when null, with a check specific to that entry. The local functions receive the
 * selected address ids and create their controllers afresh on every call, sharing the injected
 * dbConnector, user and logInDatabase. The two submenu items are kept in fields so that the
 * callbacks handed to the contact-data commands can clear and refill them once the menu exists.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Phone;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Views;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Commands;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Forms.Initializer;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using Core = VELVORA.Core.Contracts;
using GEO = VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddAdressMenuItems(
        Func<object, object?> getDataSource,
        Func<bool>? canExecute,
        Func<object, ISelectableRows> getSelection,
        Func<string?> getColumnName,
        Core.Contracts.IUserCommunicator user,
        Action defaultAction,
        IDbConnector dbConnector,
        Func<bool> canExecuteLöschung,
        Func<bool> canArchivieren,
        Action<string> logInDatabase,
        Core.Contracts.IHelpViewer helpViewer,
        int userId,
        ICallerParameter callerParameter,
        IAdressAufkleberGenerator aufkleberGenerator,
        Action<int> openId
    ) : BaseAddMenuItems
    {
        /// <summary>
        /// Assigned in CreateItems only after the callbacks that use it have been created. The
        /// callbacks read the field when they run, not when they are built, so they must not run
        /// before the AddCommand result is stored here.
        /// </summary>
        private ContextMenuItem kontaktDatenItem = null!;
        /// <summary>
        /// Same role as kontaktDatenItem, but for the table-based contact-data command.
        /// </summary>
        private ContextMenuItem kontaktDatenItem2 = null!;

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            contextMenu.AddSeparator("Adressen");

            // Enabled only when the gate passes and exactly one row is selected, which matches the
            // length check in OpenAdressen.
            ICommand adressCmd = ProcessSelectionCommand.Create(getSelection, () => (canExecute?.Invoke() ?? true) && HasSingleSelection(), OpenAdressen, defaultAction, getColumnName);
            contextMenu.AddCommand(AdressenÖffnenCommand.Text, AdressenÖffnenCommand.Icon, adressCmd, getDataSource);

            #region KontaktDaten

            // The lambda captures the field rather than its current value, so it works even though
            // kontaktDatenItem is still null at this point.
            Action callerMenuClear = () =>
            {
                kontaktDatenItem.MenuItems.Clear();
            };

            Action<string, Bitmap?, ICommand, Func<object, object>> callerAddEventHandlerAction = (caption, icon, cmd, parameter) =>
            {
                kontaktDatenItem.MenuItems.AddCommand(caption, icon, cmd: cmd, parameter: parameter);
            };

            // Passing the clear and add callbacks lets the command replace the entries of the
            // submenu item stored in kontaktDatenItem.
            var kontaktDatenCmd = AdressKontaktdatenAufrufen.CreateCommand(getSelection, callerMenuClear, callerAddEventHandlerAction, callerParameter, canExecute);
            kontaktDatenItem = contextMenu.AddCommand(AdressKontaktdatenAufrufen.Text, AdressKontaktdatenAufrufen.Icon, kontaktDatenCmd, getDataSource, subMenu: true);

            Action callerMenuClear2 = () =>
            {
                kontaktDatenItem2.MenuItems.Clear();
            };

            Action<string, Bitmap?, ICommand, Func<object, object>> callerAddEventHandlerAction2 = (caption, icon, cmd, parameter) =>
            {
                kontaktDatenItem2.MenuItems.AddCommand(caption, icon, cmd: cmd, parameter: parameter);
            };

            // Same wiring as above, but built through CreateCommandFromTable and bound to the
            // second item. Both variants share one caption and icon.
            var kontaktDatenCmd2 = AdressKontaktdatenAufrufen.CreateCommandFromTable(getSelection, callerMenuClear2, callerAddEventHandlerAction2, callerParameter, canExecute);
            kontaktDatenItem2 = contextMenu.AddCommand(AdressKontaktdatenAufrufen.Text, AdressKontaktdatenAufrufen.Icon, kontaktDatenCmd2, getDataSource, subMenu: true);

            #endregion

            ICommand aufkleberCmd = AdressAufkleberErstellen.CreateCommand(getSelection, aufkleberGenerator, canExecute);
            contextMenu.AddCommand(AdressAufkleberErstellen.Text, AdressAufkleberErstellen.Icon, aufkleberCmd, getDataSource);

            ICommand archivCmd = ProcessSelectionCommand.Create(getSelection, () => (canExecute?.Invoke() ?? true) && canArchivieren(), ArchiviereAdressen, defaultAction, getColumnName);            
            contextMenu.AddCommand(AdressenArchivierenCommand.Text, AdressenArchivierenCommand.Icon, archivCmd, getDataSource);

            ICommand anonyCmd = ProcessSelectionCommand.Create(getSelection, () => (canExecute?.Invoke() ?? true) && canExecuteLöschung(), AnonymisiereAdressen, defaultAction, getColumnName);
            contextMenu.AddCommand(AdressenAnonymiserenCommand.Text, AdressenAnonymiserenCommand.Icon, anonyCmd, getDataSource);

            ICommand löschCmd = ProcessSelectionCommand.Create(getSelection, () => (canExecute?.Invoke() ?? true) && canExecuteLöschung(), OpenAdressLöschKonfiguration, defaultAction, getColumnName);
            contextMenu.AddCommand(AdressenLöschenCommand.Text, AdressenLöschenCommand.Icon, löschCmd, getDataSource);


            // Commands are returned in a different order from the one in which their menu entries
            // were added.
            return [adressCmd, archivCmd, anonyCmd, löschCmd, kontaktDatenCmd, kontaktDatenCmd2, aufkleberCmd];

            // getSelection is called with null as its argument. A null SelectedRows makes the
            // comparison false, so nothing counts as a single selection.
            bool HasSingleSelection() => getSelection(null!).SelectedRows?.Length == 1;
            bool OpenAdressen(int[] adressIds)
            {
                // Repeats the single-selection rule in case the command is executed with more than
                // one id.
                if (adressIds.Length != 1) return false;

                openId(adressIds[0]);

                return true;
            }

            bool AnonymisiereAdressen(int[] adressIds)
            {
                // LogInfo runs only when anonymisation reports success. Otherwise false is
                // returned and nothing is logged.
                var controller = new AdressenAnonymiserenController(dbConnector, user, new AdressenAnonymisierer(dbConnector, userId), logInDatabase);

                if (controller.AnonymisiereAdressen(adressIds))
                {
                    controller.LogInfo(adressIds);
                    return true;
                }
                return false;
            }

            bool ArchiviereAdressen(int[] adressIds)
            {
                // Same pattern as anonymising: the result is logged only on success.
                var controller = new AdressenArchivierenController(dbConnector, user, new AdressenArchivierer(dbConnector), logInDatabase);

                if (controller.ArchiviereAdressen(adressIds))
                {
                    controller.LogInfo(adressIds);
                    return true;
                }
                return false;
            }

            bool OpenAdressLöschKonfiguration(int[] adressIds)
            {
                var adressenLöscher = new AdressenLöscher(user, userId);
                var controller = new AdressenLöschenController(dbConnector, user, adressenLöscher, logInDatabase);
                var vm = new AdressenLöschenViewModel(controller, helpViewer, WaitView.WaitController);

                // The form is disposed when the method returns. The result is true only when the
                // dialog closes with OK.
                using var view = new AdresseLöschenForm(vm);

                // Form settings are loaded before the dialog is shown, keyed by this fixed title,
                // the identifier string and the current userId.
                var itemProvider = new FormSettingsInitializer(view, "Adressen anonymisieren oder löschen", "C1E4F78D-3AE7-4B5C-A040-07DF41D0A499", dbConnector, userId);
                view.InitSettings(itemProvider.SettingsController.SettingItemProvider);

                return (view.ShowDialogFor(adressIds) == DialogResult.OK);
            }
        }

    }
}
