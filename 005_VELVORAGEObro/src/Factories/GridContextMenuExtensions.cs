/*
 * Builds the right-click menus of DevExpress grids: one ContextMenu per GridControl is created or
 * reused, and each Add* extension attaches a group of menu items to it by handing a builder object
 * the callbacks, access rights and services it needs. Each group is recorded under its method name
 * in a string list kept in the menu's Tag, so calling the same Add* twice on one menu adds its
 * items only once. A Popup handler stores the cursor position in a static field, and every group
 * except AddStandard checks through IsInRowHeader whether that position lies on a row header of
 * the grid's view. Call CreateOrGetContextMenu first: it puts the list into Tag, and without that
 * list TryToAdd rejects every group.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Auftragsliste;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Auftrag;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.Forms.Behaviors;
using static VELVORA.GEObüro.Forms.Behaviors.Visualisieren;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEOgraf.IO;
using NLog;

namespace VELVORA.GEObüro.Factories;

/// <summary>
/// Holds its state in statics (the popup position here, ItemsVisible on ContextMenuExtention), so
/// all grids and menus share one popup state at a time.
/// </summary>
public static class GridContextMenuExtensions {
    /// <summary>
    /// Reuses the grid's existing menu so that groups added earlier are kept, or creates one and
    /// attaches it. In both cases it then prepares Tag and the row-header monitor, and both steps
    /// do nothing on a menu that is already prepared.
    /// </summary>
    public static ContextMenu CreateOrGetContextMenu(this GridControl gridControl) {
        ContextMenu contextMenu;
        if (gridControl.ContextMenu == null) {
            contextMenu = new ContextMenu();
            gridControl.ContextMenu = contextMenu;
        } else {
            contextMenu = gridControl.ContextMenu;
        }

        TryToAddTag(contextMenu);
        AddRowHeaderMonitor(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Sets Tag to an empty name list only when Tag is null. A menu whose Tag already holds some
    /// other object keeps it, and TryToAdd then refuses every group for that menu.
    /// </summary>
    private static void TryToAddTag(ContextMenu contextMenu) {
        contextMenu.Tag ??= new List<string>();
    }

    /// <summary>
    /// The guard behind every Add*: the first time a name is seen it is recorded and true is
    /// returned. It returns false when the name is already listed or when Tag is not a
    /// List&lt;string&gt;. Example: calling AddRechnung twice on one menu adds its items once, and
    /// the second call returns the menu unchanged.
    /// </summary>
    private static bool TryToAdd(string menuItemName, ContextMenu contextMenu) {
        if (contextMenu.Tag is not List<string> tags || tags.Contains(menuItemName))
            return false;

        tags.Add(menuItemName);

        return true;
    }

    /// <summary>
    /// Attaches the Popup and Collapse handlers that drive row-header visibility, guarded once per
    /// menu through TryToAdd like the item groups.
    /// </summary>
    public static ContextMenu AddRowHeaderMonitor(this ContextMenu contextMenu) {
        if (!TryToAdd(nameof(AddRowHeaderMonitor), contextMenu))
            return contextMenu;

        // Removing the handler before adding it leaves exactly one subscription, even if the same
        // handler is already attached to this menu.
        contextMenu.Popup -= ContextMenu_Popup_SetVisibleForItems;
        contextMenu.Popup += ContextMenu_Popup_SetVisibleForItems;

        contextMenu.Collapse -= ContextMenu_Collapse_ItemsVisible;
        contextMenu.Collapse += ContextMenu_Collapse_ItemsVisible;

        // Clears the shared position, so IsInRowHeader reports false for every grid until the next
        // popup records a cursor position.
        popupMousePosition = Point.Empty;

        return contextMenu;
    }

    /// <summary>
    /// When the menu closes, the shared ItemsVisible flag goes back to true, undoing a false value
    /// set by the last popup.
    /// </summary>
    private static void ContextMenu_Collapse_ItemsVisible(object sender, EventArgs e) {
        ContextMenuExtention.ItemsVisible = true;
    }

    /// <summary>
    /// Adds the general items. The policy is supplied as a lambda, so it is looked up for whichever
    /// row is focused at the moment the builder asks for it.
    /// </summary>
    public static ContextMenu AddStandard(this ContextMenu contextMenu, GridControl gridControl, AutoGridColumnManager autoGridColumnManager) {
        if (!TryToAdd(nameof(AddStandard), contextMenu))
            return contextMenu;

        new AddAllgemeineMenuItems(gridControl, () => {
            var gridView = gridControl.FocusedView as GridView;
            var policyManager = autoGridColumnManager?.GetByView(gridView);
            var focusedObject = gridView?.GetFocusedRow();

            // gridView and focusedObject are null when the focused view is not a GridView, and
            // they are passed on unchecked. A missing autoGridColumnManager, or no manager for the
            // view, yields a null policy.
            if (policyManager == null)
                return null;

            return policyManager.GetPolicyBy(focusedObject);
        }).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Adds the print-list items. Each of the four commands is wrapped so that it is offered only
    /// when the popup was opened on a row header.
    /// </summary>
    public static ContextMenu AddDruckliste(this ContextMenu contextMenu, GridView gridView, ICommand startDruckCommand, ICommand stopDruckCommand, ICommand deleteCommand, ICommand endEditCommand, Func<IEnumerable<IDrucklisteItem>> selectedItems) {

        if (!TryToAdd(nameof(AddDruckliste), contextMenu))
            return contextMenu;

        // The manager gets the current user ID, and it reads the ShowAllDokumenteImMonitor right
        // through a lambda, so the right is read when the manager asks for it rather than now.
        DrucklisteItemManager drucklisteItemVerwalter = new(GBForm.UserID, () => GEObüroMain.meineRechte.ShowAllDokumenteImMonitor);

        new AddDrucklisteMenuItems(AddIsInRowHeader(deleteCommand, gridView),
                                   AddIsInRowHeader(endEditCommand, gridView),
                                   AddIsInRowHeader(startDruckCommand, gridView),
                                   AddIsInRowHeader(stopDruckCommand, gridView),
                                   selectedItems,
                                   drucklisteItemVerwalter).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Wraps a command and keeps its Execute as it is. CanExecute becomes true only when the last
    /// popup position lies on a row header of gridView and the inner command also allows it.
    /// </summary>
    private static ICommand AddIsInRowHeader(ICommand command, GridView gridView) {
        // Because && short-circuits, the inner CanExecute is not called at all when the cursor was
        // outside the row headers.
        return new Core.Commands.DefaultCommand(command.Execute, o => IsInRowHeader(gridView) && command.CanExecute(o));
    }

    /// <summary>
    /// Adds the Rechnung items, gated only on the row header; the predicate ignores its argument.
    /// </summary>
    public static ContextMenu AddRechnung(this ContextMenu contextMenu, GridView gridView, IExecutor executor, INameValue nameValue) {

        if (!TryToAdd(nameof(AddRechnung), contextMenu))
            return contextMenu;

        new AddRechnungenMenuItems(executor, o => IsInRowHeader(gridView), nameValue).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Adds the Gemarkung items. The data source, the selected rows and the GEOgraf macro state are
    /// all read through delegates at the time an item needs them.
    /// </summary>
    public static ContextMenu AddGemarkungen(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource) {

        if (!TryToAdd(nameof(AddGemarkungen), contextMenu))
            return contextMenu;

        // The MakroHelper is created only when an item first uses it, and that one instance is
        // then reused by this builder.
        new AddGemarkungMenuItems(
        o => dataSource(),
        o => IsInRowHeader(gridView),
        o => new GridViewSelectableRows(gridView),
        row => SucheGemarkung(row),
        new Lazy<MakroHelper>(() => new MakroHelper()),
        () => GEOgrafMacro.IsGeografMacroActive()).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Opens the Auftrag search. Only when the search's content control is a GBSuche does it start
    /// a search with the row's #Gemarkung, Flur and Flurstück; otherwise nothing happens.
    /// </summary>
    private static void SucheGemarkung(DataRow row) {
        var gBSuche = GEObüroMain.gbform.OpenAuftragSuche();

        if (gBSuche != null) {
            if (gBSuche.ObjektControl is GBSuche suche) {
                // #Gemarkung is passed as the raw cell object, while Flur and Flurstück are turned
                // into strings. All three columns must exist in the row's table, or the DataRow
                // indexer throws.
                suche.SucheGemarkung(row["#Gemarkung"], row["Flur"].ToString(), row["Flurstück"].ToString());
            }
        }
    }

    /// <summary>
    /// Adds the Vorgang items with the given executor, manager, XRechnung editor and sharing
    /// service, gated on the row header.
    /// </summary>
    public static ContextMenu AddVorgänge(this ContextMenu contextMenu,
                                          GridView gridView,
                                           IExecutor executor,
                                          INameValue nameValue,
                                          VorgangsManager vorgangsManager,
                                          Action<int> editXRechnung,
                                          ITeilenService teilenService) {

        if (!TryToAdd(nameof(AddVorgänge), contextMenu))
            return contextMenu;

        new AddVorgangMenuItems(executor, o => IsInRowHeader(gridView), nameValue, vorgangsManager, editXRechnung, teilenService).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Adds the import items. The NAS importer and the user communicator are Lazy, so they are
    /// created only when an import item first needs them.
    /// </summary>
    public static ContextMenu AddImports(this ContextMenu contextMenu,
                                         GridView gridView,
                                         INameValue nameValue,
                                         Lazy<NasImporter> nasImporter,
                                         IDokumentenManagement dokumentenManagement,
                                         Action markAsImported,
                                         Lazy<IUserCommunicator> userCommunicator,
                                         Action<string> importRechnungdaten) {

        if (!TryToAdd(nameof(AddImports), contextMenu))
            return contextMenu;

        new AddImportMenuItems(o => IsInRowHeader(gridView), nameValue, nasImporter, dokumentenManagement, markAsImported, userCommunicator, importRechnungdaten).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Adds the document items. Besides the row-header check, their visibility also requires the
    /// BSDOKU module in the current license, and this is checked each time the predicate runs.
    /// </summary>
    public static ContextMenu AddDokumente(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource) {

        if (!TryToAdd(nameof(AddDokumente), contextMenu))
            return contextMenu;

        // The share manager is fetched once, when the group is added, and reused for the menu's
        // lifetime. The builder's last argument tells it whether a share manager was available.
        var shareManager = DokumentenShareManagerFactory.GetShareManger();

        // The predicate row => false answers false for every row.
        new AddDokumentMenuItems(o => new GridViewSelectableRows(gridView),
                                 () => IsInRowHeader(gridView) && GEObüroMain.LizenzManager.Module.BSDOKU,
                                 row => false,
                                 o => dataSource(),
                                 DokumentInfoControllerFactory.Create(),
                                 DokumentenManagement.Instance,
                                 new GEObüroParameter(CoreFactory.CreateUserCommunicator(gridView.GridControl), () => GEObüroMain.GBEinstellungen),
                                 GEObüroMain.GBEinstellungen,
                                 DruckManager.Instance,
                                 shareManager,
                                 new FuncServiceCreator<IVorgang>(() => new Vorgang(), null, null),
                                 new AuftragKorrespondenz(GBDB.Instance),
                                 () => GEObüroMain.meineRechte.ShowDocumentHistory != DokumentHistorieRechte.Nein,
                                 shareManager is not null).To(contextMenu);
        return contextMenu;
    }

    /// <summary>
    /// Adds the Auftrag items. The three access rights are read once, here, and captured; each
    /// Erlaubt flag is read only when its lambda runs.
    /// </summary>
    public static ContextMenu AddAufträge(this ContextMenu contextMenu, GridView gridView, VELVORAForm velvoraForm, Func<object> dataSource, Action defaultActionAfterSuccess) {
        if (!TryToAdd(nameof(AddAufträge), contextMenu))
            return contextMenu;

        GBZugriffsrecht zugriffsRechtVorgang = GEObüroMain.getZugriffsRecht("Vorgang", true);
        GBZugriffsrecht zugriffsRechtRechnung = GEObüroMain.getZugriffsRecht("Rechnung", true);
        GBZugriffsrecht zugriffsRechtAuftrag = GEObüroMain.getZugriffsRecht("Auftrag", true);

        // Deletion needs delete and save rights on Auftrag, an Auftrag context form and an Auftrag
        // column in the data source. The predicate that combines the save right with Archivstatus
        // == false also requires a search or statistics form.
        new AddAuftragMenuItems(o => dataSource(),
                                () => IsInRowHeader(gridView),
                                o => new GridViewSelectableRows(gridView),
                                new UserCommunicator(gridView.GridControl),
                                defaultActionAfterSuccess,
                                GBDB.Instance,
                                () => DarfAuftragGelöschtWerden(dataSource(), velvoraForm, zugriffsRechtAuftrag),
                                () => zugriffsRechtVorgang.Löschen.Erlaubt,
                                () => zugriffsRechtRechnung.Löschen.Erlaubt,
                                () => zugriffsRechtAuftrag.Löschen.Erlaubt,
                                () => zugriffsRechtAuftrag.Speichern.Erlaubt,
                                () => zugriffsRechtAuftrag.Speichern.Erlaubt && GEObüroMain.meineRechte.Archivstatus == false && IsSucheOrStatistikContext(velvoraForm),
                                () => GEObüro.Editors.IoC.CreateBuilder().Build(),
                                () => DataSourceManager.GetColumnNameFor("Auftrag", dataSource()),
                                GBForm.UserID,
                                auftragsId => {
                                    // Builds the technical data paths for one Auftrag ID. Program
                                    // paths come first, then data paths, each with its variables
                                    // replaced for that ID.
                                    var datenPfade = GEObüroMain.GBEinstellungen.DatenPfad;
                                    var pfade = new List<string>();
                                    var ersetzer = new VariablenErsetzer();
                                    foreach (TechnischesProgramm programm in GEObüroMain.GBEinstellungen.Programm) {
                                        // One program entry can hold several paths separated by
                                        // ';'. For example, TechPfade "A;B" gives two entries, so
                                        // two such programs plus one data path give five paths.
                                        // Duplicates are kept.
                                        pfade.AddRange(ersetzer.Konvertiere(programm.TechPfade, auftragsId).Split(';'));
                                    }

                                    foreach (TechnischerDatenPfad datenPfad in datenPfade) {
                                        pfade.Add(ersetzer.Konvertiere(datenPfad.Pfad, auftragsId));
                                    }

                                    return pfade.ToArray();
                                },
                                text => LogControllerFactory.Controller.Write(text),
                                velvoraForm.HelpViewer,
                                CreateTechnischeDatenMenuItem,
                                () => GEObüroMain.gbform.AuftragFilterCombobox.Requery(),
                                ids => ArchiviereAufträgeUndAdressen(DataSourceManager.GetColumnNameFor("Auftrag", dataSource()), ids)).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// Archives the given Aufträge and their addresses. The method is public, so it can run without
    /// any menu.
    /// </summary>
    public static void ArchiviereAufträgeUndAdressen(string columnName, int[] auftragsIds) {
        IQueryWhere filter = new AuftragUndDerenAbschnitteFilterQuery(auftragsIds);
        // The user communicator is created only on first use, and with no parent control.
        Lazy<IUserCommunicator> kommunikation = new(() => CoreFactory.CreateUserCommunicator(null));
        Func<ITechnischeDatenVerifier> technischeDatenVerifier = () => new TechnischeDatenVerifier();
        ITechnischeDatenProgramme technischeDatenProgramme = GEObüroMain.GBEinstellungen;
        IAuftragsfilterUserCommunication userCommunication = new AuftragsfilterUserCommunication(kommunikation);
        IAuftragsfilterChangePermission permission = new AuftragsfilterChangePermission();
        // The Lazy is read at once on the next line, so the archiver is built right away. The
        // verifier is passed as a factory, so the archiver creates verifier instances itself.
        Lazy<AufträgeUndAdressenArchivieren> archivierung = new(() => new AufträgeUndAdressenArchivieren(GBDB.Instance, technischeDatenVerifier, technischeDatenProgramme, permission, filter, userCommunication));

        archivierung.Value.ArchiviereAlleAufträgeUndDerenAdressen();
    }

    /// <summary>
    /// Adds the Adresse items. Deletion needs delete and save rights, a search or statistics form
    /// and an Adresse column in the data source.
    /// </summary>
    public static ContextMenu AddAdresse(this ContextMenu contextMenu, GridView gridView, VELVORAForm velvoraForm, Func<object> dataSource, Action defaultActionAfterSuccess) {
        if (!TryToAdd(nameof(AddAdresse), contextMenu))
            return contextMenu;

        GBZugriffsrecht zugriffsRechtAdresse = GEObüroMain.getZugriffsRecht("Adresse", true);

        // Log lines go to this class's NLog logger at Info level, and the address callback opens
        // the Adresse form for the given ID.
        new AddAdressMenuItems(o => dataSource(),
                               () => IsInRowHeader(gridView),
                               o => new GridViewSelectableRows(gridView),
                               () => DataSourceManager.GetColumnNameFor("Adresse", dataSource()),
                               new UserCommunicator(gridView.GridControl),
                               defaultActionAfterSuccess,
                               GBDB.Instance,
                               () => CanExecuteLöschung(dataSource(), velvoraForm, zugriffsRechtAdresse),
                               () => zugriffsRechtAdresse.Speichern.Erlaubt && GEObüroMain.meineRechte.Archivstatus == false && IsSucheOrStatistikContext(velvoraForm),
                               text => Logger.Info(text),
                               velvoraForm.HelpViewer,
                               GBForm.UserID,
                               new GEObüro.Phone.CallerParameter(),
                               AdressAufkleberGenerator.Instance,
                               adressId => GEObüroMain.gbform.ShowMdiForm("Adresse", adressId)).To(contextMenu);
        return contextMenu;
    }


    /// <summary>
    /// Adds the Visualisieren item. The controller is fetched from the main form each time it is
    /// requested, not once when the item is added.
    /// </summary>
    public static ContextMenu AddVisualisieren(this ContextMenu contextMenu, GridView gridView,
                                               Func<DataTable> table,
                                               Func<VisualisierungsArt> getCurrentVisualisierungsArt) {

        if (!TryToAdd(nameof(AddVisualisieren), contextMenu))
            return contextMenu;

        new AddVisualisierenMenuItem(() => GEObüroMain.gbform.GetVisualisierungControl().VisualisierenController,
                                     () => IsInRowHeader(gridView),
                                     o => new GridViewSelectableRows(gridView),
                                     o => table(),
                                     getCurrentVisualisierungsArt,
                                     new UserCommunicator(gridView.GridControl),
                                     GBDB.Instance).To(contextMenu);
        return contextMenu;
    }

    /// <summary>
    /// Adds the Express-Schriftverkehr item, gated on the row header, with the selected rows and
    /// the data source read when they are needed.
    /// </summary>
    public static ContextMenu AddExpressSchriftverkehr(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource, Action<object[]> openExpressSchriftverkehr) {

        if (!TryToAdd(nameof(AddExpressSchriftverkehr), contextMenu))
            return contextMenu;

        new AddExpressSchriftverkehrMenuItem(() => IsInRowHeader(gridView),
                                             o => new GridViewSelectableRows(gridView),
                                             o => dataSource(),
                                             openExpressSchriftverkehr).To(contextMenu);

        return contextMenu;
    }

    /// <summary>
    /// The item shows only when both the row-header check and canExecuteVorgängeSchließen hold, and
    /// the same predicate is also handed over separately.
    /// </summary>
    public static ContextMenu AddVorOrtTermine(this ContextMenu contextMenu, GridView gridView,
                                               Func<object> dataSource,
                                               Func<bool> canExecuteVorgängeSchließen, Action<object[]> schließeVorgänge,
                                               Func<bool> canExecuteOpenSchriftverkehr, Action<object[]> öffneSchriftverkehr) {

        if (!TryToAdd(nameof(AddVorOrtTermine), contextMenu))
            return contextMenu;

        new AddVorOrtTermineMenuItem(
                                     () => IsInRowHeader(gridView) && canExecuteVorgängeSchließen.Invoke(),
                                     o => new GridViewSelectableRows(gridView),
                                     o => dataSource(),
                                     canExecuteVorgängeSchließen,
                                     schließeVorgänge,
                                     canExecuteOpenSchriftverkehr,
                                     öffneSchriftverkehr).To(contextMenu);
        return contextMenu;
    }

    /// <summary>
    /// Adds the password-reset item over the selected rows, gated on the row header.
    /// </summary>
    public static ContextMenu AddResetPasswords(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource, Action<object[]> resetPasswords) {

        if (!TryToAdd(nameof(AddResetPasswords), contextMenu))
            return contextMenu;

        new AddResetPasswordsMenuItem(() => IsInRowHeader(gridView), o => new GridViewSelectableRows(gridView), o => dataSource(), resetPasswords).To(contextMenu);
        return contextMenu;
    }

    /// <summary>
    /// Runs at every popup of a monitored menu and decides the shared ItemsVisible flag from where
    /// the menu was opened.
    /// </summary>
    private static void ContextMenu_Popup_SetVisibleForItems(object sender, EventArgs e) {
        // Starting from true means menus of non-grid controls, or of grids whose focused view is
        // not a GridView, keep their items visible.
        ContextMenuExtention.ItemsVisible = true;

        // Cursor.Position is in screen coordinates. It must be stored before the IsInRowHeader
        // call below and before any item predicate, since they all read this field.
        popupMousePosition = System.Windows.Forms.Cursor.Position;

        // The cast assumes the sender is the ContextMenu this handler was attached to.
        Control sourceControl = ((ContextMenu)sender).SourceControl;
        if (sourceControl is GridControl gridControl) {
            if (gridControl.FocusedView is GridView gridView) {
                ContextMenuExtention.ItemsVisible = IsInRowHeader(gridView);
            }
        }
    }

    /// <summary>
    /// Point.Empty means no popup has been recorded yet. Before the first popup, and after
    /// AddRowHeaderMonitor clears the field, every check returns false; a real popup at screen
    /// point (0,0) counts the same way.
    /// </summary>
    private static bool IsInRowHeader(GridView gridView) {
        if (popupMousePosition == Point.Empty)
            return false;

        // The stored point is the last popup of any monitored menu, so a check made for one grid
        // uses the position recorded for whichever menu opened last.
        return gridView.IsOnRowHeader(popupMousePosition);
    }

    /// <summary>
    /// True only for a FormDetail whose content control is a GBSuche or is named
    /// "ObjektIndividuelle_Statistik". A null form, or a form of another type, yields false.
    /// </summary>
    private static bool IsSucheOrStatistikContext(VELVORAForm velvoraForm) {
        XtraUserControl control = (velvoraForm as FormDetail)?.ObjektControl;
        return control is GBSuche || control?.Name == "ObjektIndividuelle_Statistik";
    }

    /// <summary>
    /// All four conditions must hold. The column lookup comes last, so it runs only when the rights
    /// and the context already allow deletion.
    /// </summary>
    private static bool CanExecuteLöschung(object dataSource, VELVORAForm velvoraForm, GBZugriffsrecht zugriffsRechtAdresse) {
        return zugriffsRechtAdresse.Löschen.Erlaubt
               && zugriffsRechtAdresse.Speichern.Erlaubt
               && IsSucheOrStatistikContext(velvoraForm)
               && DataSourceManager.GetColumnNameFor("Adresse", dataSource) != null;
    }

    /// <summary>
    /// Works like CanExecuteLöschung but for Aufträge, using IsAuftragContext, which also accepts
    /// an Auftragsliste form.
    /// </summary>
    private static bool DarfAuftragGelöschtWerden(object dataSource, VELVORAForm velvoraForm, GBZugriffsrecht zugriffsRechtAuftrag) {

        var darf = zugriffsRechtAuftrag.Löschen.Erlaubt
                   && zugriffsRechtAuftrag.Speichern.Erlaubt
                   && IsAuftragContext(velvoraForm)
                   && DataSourceManager.GetColumnNameFor("Auftrag", dataSource) != null;

        return darf;
    }

    private static bool IsAuftragContext(VELVORAForm velvoraForm) {
        XtraUserControl control = (velvoraForm as FormDetail)?.ObjektControl;
        // Accepts the same controls as IsSucheOrStatistikContext, plus GBAuftragsliste.
        return control is GBSuche or GBAuftragsliste || control?.Name == "ObjektIndividuelle_Statistik";
    }

    /// <summary>
    /// Builds the technical-data item from the main form's bar wrapper. The direct cast throws if
    /// that wrapper is not a TechnischeDatenWrapper.
    /// </summary>
    private static ContextMenuItem CreateTechnischeDatenMenuItem() {
        TechnischeDatenWrapper techWrapper = (TechnischeDatenWrapper)GEObüroMain.gbform.barItemExtender.GetWrapper(GEObüroMain.gbform.barSubItemTechnischeDaten);
        return new TechnischeDatenMenuItem(techWrapper);
    }

    /// <summary>
    /// This class's NLog logger; only the address group's log callback writes to it.
    /// </summary>
    private static Logger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Screen position of the most recent popup of any monitored menu, shared by all grids;
    /// Point.Empty means none has been recorded.
    /// </summary>
    private static Point popupMousePosition = Point.Empty;
}
