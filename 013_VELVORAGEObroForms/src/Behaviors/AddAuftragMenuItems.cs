/*
 * Adds an "Auftrag" section to a context menu with four commands: add the selected orders to the
 * Auftragsliste, show technical data, archive and delete. Every command except the technical-data
 * one gates on the optional shared canExecute delegate plus its own permission delegate. The
 * shared selection and columnName delegates go to each command factory, so the command can resolve
 * order ids from the grid. Archiving asks the user before calling the injected archive action, and
 * deleting opens a modal configuration form. The array returned to the base class lists the
 * commands in a different order than the menu shows them.
 */
using System;
using System.Windows.Forms;
using System.Windows.Input;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;

using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Views;

using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Commands;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddAuftragMenuItems : BaseAddMenuItems
    {
        private readonly Func<object, object> getDataTable;
        /// <summary>
        /// Shared enable gate, which may be null: the archive, delete and Auftragsliste commands
        /// treat null as "enabled", but AddTechnischeDaten passes it on unchanged.
        /// </summary>
        private readonly Func<bool> canExecute;
        private readonly Func<object, ISelectableRows> selection;
        private readonly IUserCommunicator user;
        private readonly Action defaultAction;
        private readonly Func<bool> canExecuteLöschung;
        private readonly Func<bool> canDeleteVorgang;
        private readonly Func<bool> canDeleteRechnung;
        private readonly Func<bool> canDeleteAuftrag;
        private readonly Func<bool> canSaveAuftrag;
        private readonly Func<bool> canArchive;
        private readonly IDbConnector dbConnector;
        private readonly Func<Autofac.IContainer> createGEObüroContext;
        /// <summary>
        /// Passed to the AuftragLöscher and to the form settings initializer used by the delete
        /// dialog.
        /// </summary>
        private readonly int userId;
        private readonly Func<int, string[]> getTechnischeDatenPfadeForAuftrag;
        private readonly Action<string> logInDatabase;
        private readonly IHelpViewer helpViewer;
        private readonly Func<string> columnName;
        /// <summary>
        /// Factory invoked once per CreateItems call, so each menu build gets a new technical-data
        /// item.
        /// </summary>
        private readonly Func<ContextMenuItem> technischeDatenMenuItem;
        private readonly Action refreshAuftragsliste;
        private readonly Action<int[]> archiviereAufträgeUndAdressen;

        public AddAuftragMenuItems(
            Func<object, object> getDataTable,
            Func<bool> canExecute,
            Func<object, ISelectableRows> getSelection,
            IUserCommunicator user,
            Action defaultAction,
            IDbConnector dbConnector,
            Func<bool> canExecuteLöschung,
            Func<bool> canDeleteVorgang,
            Func<bool> canDeleteRechnung,
            Func<bool> canDeleteAuftrag,
            Func<bool> canSaveAuftrag,
            Func<bool> canArchive,
            Func<Autofac.IContainer> createGEObüroContext,
            Func<string> getColumnName,
            int userId,
            Func<int, string[]> getTechnischeDatenPfadeForAuftrag,
            Action<string> logInDatabase,
            IHelpViewer helpViewer,
            Func<ContextMenuItem> createTechnischeDatenMenuItem,
            Action refreshAuftragsliste,
            Action<int[]> archiviereAufträgeUndAdressen)
        {
            // The constructor only stores the delegates and calls none of them, so every
            // permission and data delegate is evaluated later, when the commands query it.
            // getSelection is stored as selection and getColumnName as columnName.
            this.canArchive = canArchive;
            this.archiviereAufträgeUndAdressen = archiviereAufträgeUndAdressen;
            this.canExecute = canExecute;
            this.technischeDatenMenuItem = createTechnischeDatenMenuItem;
            this.refreshAuftragsliste = refreshAuftragsliste;
            this.columnName = getColumnName;
            this.helpViewer = helpViewer;
            this.logInDatabase = logInDatabase;
            this.getTechnischeDatenPfadeForAuftrag = getTechnischeDatenPfadeForAuftrag;
            this.userId = userId;
            this.dbConnector = dbConnector;
            this.canDeleteVorgang = canDeleteVorgang;
            this.canDeleteRechnung = canDeleteRechnung;
            this.canExecuteLöschung = canExecuteLöschung;
            this.defaultAction = defaultAction;
            this.user = user;
            selection = getSelection;
            this.getDataTable = getDataTable;
            this.canDeleteAuftrag = canDeleteAuftrag;
            this.canSaveAuftrag = canSaveAuftrag;
            this.createGEObüroContext = createGEObüroContext;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            _ = contextMenu.AddSeparator("Auftrag");
            // The calls below add the menu entries in this order: Auftragsliste, technical data,
            // archive, delete.
            var liste = AddAuftragsliste(contextMenu);
            var daten = AddTechnischeDaten(contextMenu);
            var archiv = AddAuftragArchivieren(contextMenu);
            var löschen = AddAuftragLöschen(contextMenu);
            // The returned order (delete, data, list, archive) differs from the insertion order
            // above.
            return [löschen, daten, liste, archiv];
        }

        private ICommand AddAuftragArchivieren(ContextMenu contextMenu)
        {
            // Enable rule: a null canExecute counts as true, and then canArchive must also return
            // true. For example, canExecute null and canArchive false disables the command.
            // canArchive is called without a null check.
            ICommand archivieren = AuftragArchivierenCommand.Create(
                user,
                selection, 
                () => (canExecute?.Invoke()??true) && canArchive(),
                ArchiviereAufträge, 
                defaultAction,
                columnName);
            // getDataTable is passed to the menu entry together with the command.
            _ = contextMenu.AddCommand(
                AuftragArchivierenCommand.Text,
                AuftragArchivierenCommand.Icon,
                archivieren,
                getDataTable
                );
            return archivieren;
        }

        private ICommand AddAuftragLöschen(ContextMenu contextMenu)
        {
            // Same gate as archiving, but using canExecuteLöschung. The confirmed action opens the
            // delete form, and its bool result reports whether the dialog ended with OK.
            ICommand löschen = AuftragLöschenCommand.Create(
                user, 
                selection, 
                () => (canExecute?.Invoke()??true) && canExecuteLöschung(),
                OpenAuftragLöschKonfiguration, 
                defaultAction,
                columnName);
            _ = contextMenu.AddCommand(
                AuftragLöschenCommand.Text,
                AuftragLöschenCommand.Icon,
                löschen,
                getDataTable
                );
            return löschen;
        }

        private ICommand AddTechnischeDaten(ContextMenu contextMenu)
        {
            var daten = technischeDatenMenuItem();
            // The cast throws InvalidCastException when open runs, if the created item does not
            // implement IAuftragsSelector.
            Action<int> open = (id)=>((IAuftragsSelector)daten).SetAuftrag(id);
            // Unlike the other commands, the raw canExecute is passed here, with no null-to-true
            // fallback.
            var command = AuftragsSpalteErkannt.Create(selection, open, canExecute);
            _ = contextMenu.AddCommandToItem(
                command,
                getDataTable,
                daten, true);
            return command;
        }

        private ICommand AddAuftragsliste(ContextMenu contextMenu)
        {
            // Wraps the user instance that already exists so it fits the Lazy parameter of
            // AuftragslisteManager.
            Lazy<IUserCommunicator> lazyUser = new(() => user);
            // A new manager is created on each CreateItems call. Its AddAufträgeToAuftragsliste
            // method is the action the command runs.
            AuftragslisteManager manager = new(
                dbConnector,
                lazyUser);
            DefaultCommand add = AddAuftragToAuftraglisteCommand.Create(
                user, 
                selection, 
                () => (canExecute?.Invoke()??true) && canSaveAuftrag(),
                columnName, 
                manager.AddAufträgeToAuftragsliste);
            // After the command has executed, the injected refresh reloads the order list so that
            // the added entries appear.
            add.Executed += (_, __) => refreshAuftragsliste();

            _ = contextMenu.AddCommand(
                 AddAuftragToAuftraglisteCommand.Text,
                 AddAuftragToAuftraglisteCommand.Icon,
                 add,
                 getDataTable
                 );
            return add;
        }

        /// <summary>
        /// Returns the user's answer. The archive delegate runs only on "yes", so "no" archives
        /// nothing and returns false.
        /// </summary>
        private bool ArchiviereAufträge(int[] auftragsIds)
        {
            bool ok = this.user.Question("Auftrag archivieren", "Sollen die ausgewählten Aufträge und ggfs. deren Adressen archiviert werden?");
            if (ok)
                this.archiviereAufträgeUndAdressen(auftragsIds);
            return ok;
        }

        private bool OpenAuftragLöschKonfiguration(int[] auftragsIds)
        {
            // The using declaration disposes the form when the method returns, after the modal
            // dialog has closed. The controller chain shares dbConnector and userId.
            using var form = new AuftragLöschenForm(
                aufträgeLöschenViewModel: new AufträgeLöschenViewModel(
                    controller: new AuftragLöschenController(
                        user,
                        new AuftragLöscher(
                            dbConnector,
                            new StundensatzManager(dbConnector),
                            userId: userId),
                        getTechnischeDatenPfadeForAuftrag,
                        logInDatabase),
                    helpViewer,
                    WaitView.WaitController),
                createGEObüroContext);

            // Form settings are stored under a fixed title and identifier for this user and loaded
            // before the form is shown.
            var settingsInitializer = new FormSettingsInitializer(form, "Aufträge Löschen", "99141480-BE57-42EB-913D-2D60A23D23D0", dbConnector, userId);
            form.InitSettings(settingsInitializer.SettingsController.SettingItemProvider);
            var result = form.ShowDialogFor(auftragsIds);
            // Any dialog result other than OK, such as Cancel, counts as not deleted.
            return result == DialogResult.OK;
        }
    }
}
