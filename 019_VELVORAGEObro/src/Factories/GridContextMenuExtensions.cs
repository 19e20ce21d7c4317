/*
 * Builds the grid context menus. Each public Add method except AddRowHeaderMonitor creates a
 * menu-items object, hands it delegates that read the grid, the data source, access rights and
 * main-form state when called, attaches it with To and returns the same menu so calls can be
 * chained. Most of these delegates depend on IsInRowHeader, which reads one static cursor position
 * shared by every menu and every grid. AddRowHeaderMonitor must be applied to a menu so that its
 * Popup event records that position; until a popup has been recorded, the row-header check is
 * false. The private helpers combine access rights with the type of the hosting form's control to
 * decide whether deleting or saving is offered.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.MenuItems;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.LO;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe;
using VELVORA.GEObüro.Windows.Forms.Print;
using VELVORA.GEOgraf.IO;
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static VELVORA.GEObüro.Data.GBRechte;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace VELVORA.GEObüro.Factories
{
    public static class GridContextMenuExtensions
    {
        /// <summary>
        /// NLog logger for this class; it serves as the log sink for the address menu items.
        /// </summary>
        private static Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Screen position of the cursor when a monitored menu last popped up, with Point.Empty
        /// meaning none recorded. Because it is static, the latest popup of any monitored menu
        /// decides the row-header check for every grid.
        /// </summary>
        private static Point popupMousePosition = Point.Empty;

        public static ContextMenu AddRowHeaderMonitor(this ContextMenu contextMenu)
        {
            // Removing the handler before adding it leaves one subscription when this runs more
            // than once on the same menu, so the handler fires once per popup.
            contextMenu.Popup -= ContextMenu_Popup;
            contextMenu.Popup += ContextMenu_Popup;
            // Clears a position left by an earlier popup, so this menu's items report "not on the
            // row header" until the menu has actually opened.
            popupMousePosition = Point.Empty;
            return contextMenu;
        }

        public static ContextMenu AddDruckliste(this ContextMenu contextMenu, GridView gridView, System.Windows.Input.ICommand deleteCommand, System.Windows.Input.ICommand endEditCommand, Func<IEnumerable<Contracts.Data.IDrucklisteItem>> selectedItems)
        {
            // The rights flag is passed as a delegate, so the manager reads
            // ShowAllDokumenteImMonitor each time it asks rather than once here.
            var drucklisteItemManager = new BL.Drucken.DrucklisteItemManager(GBForm.UserID, () =>
                    GEObüroMain.meineRechte.ShowAllDokumenteImMonitor);

            // Both commands are wrapped so that they can only execute when the menu was opened
            // over the row header.
            new AddDrucklisteMenuItems(AddIsInRowHeader(deleteCommand, gridView), AddIsInRowHeader(endEditCommand, gridView), selectedItems, drucklisteItemManager)
                .To(contextMenu);

            return contextMenu;
        }

        /// <summary>
        /// Execute is forwarded unchanged. CanExecute tests the row header first and only then asks
        /// the wrapped command, so the wrapped CanExecute is not called when the menu opened
        /// elsewhere.
        /// </summary>
        private static System.Windows.Input.ICommand AddIsInRowHeader(System.Windows.Input.ICommand command, GridView gridView) => 
            new Core.Commands.DefaultCommand(command.Execute, o => IsInRowHeader(gridView) && command.CanExecute(o));

        public static ContextMenu AddRechnung(this ContextMenu contextMenu, GridView gridView, IExecutor executor, INameValue nameValue)
        {
            // The only condition built here for the invoice items is the row-header test; the
            // argument passed to it is ignored.
            new AddRechnungenMenuItems(executor, o => IsInRowHeader(gridView), nameValue)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddGemarkungen(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource)
        {
            // The data source and selected rows are read again on each call, the MakroHelper is
            // created only the first time its Value is read, and the GEOgraf macro check runs
            // whenever an item asks for it.
            new AddGemarkungMenuItems(o => dataSource.Invoke(),
                                        o => IsInRowHeader(gridView),
                                        o => new GridViewSelectableRows(gridView),
                                        row => SucheGemarkung(row),
                                        new Lazy<MakroHelper>(() => new MakroHelper()),
                                        () => GEOgrafMacro.IsGeografMacroActive())
                .To(contextMenu);

            return contextMenu;
        }

        /// <summary>
        /// Opens the Auftrag search, then passes the row's "#Gemarkung" value unchanged and its
        /// Flur and Flurstück as strings to the first MDI child titled "Suche".
        /// </summary>
        private static void SucheGemarkung(DataRow row)
        {
            GEObüroMain.gbform.OpenSuche("Auftrag");

            foreach (var child in GEObüroMain.gbform.MdiChildren)
                if(child.Text == "Suche")
                {
                    // If the first child titled "Suche" does not host a GBSuche, the loop stops
                    // without checking other children, and no search is started.
                    if (!(((FormDetail)child).ObjektControl is Windows.Forms.Controls.GBSuche control)) break;
                    // A DBNull Flur or Flurstück becomes an empty string through ToString.
                    control.SucheGemarkung(row["#Gemarkung"], row["Flur"].ToString(), row["Flurstück"].ToString());
                    return;
                }
        }

        /// <summary>
        /// Turns the selected row handles into DataRows in selection order, adding whatever
        /// GetDataRow returns for each handle.
        /// </summary>
        private static IEnumerable<DataRow> GetSelectedRows(GridView gridView)
        {
            var rows = new List<DataRow>();
            foreach (var row in gridView.GetSelectedRows())
            {
                var dr = gridView.GetDataRow(row);
                rows.Add(dr);
            }

            return rows;
        }

        public static ContextMenu AddVorgänge(this ContextMenu contextMenu, GridView gridView, IExecutor executor, INameValue nameValue,
                                                VorgangsManager vorgangsManager, Action<int> editXRechnung, ITeilenService teilenService)
        {
            // The executor, name provider, manager, XRechnung editor and sharing service are
            // passed on as given; the only condition built here is the row-header test.
            new AddVorgangMenuItems(executor, o => IsInRowHeader(gridView), nameValue,
                                      vorgangsManager, editXRechnung, teilenService)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddImports(this ContextMenu contextMenu, GridView gridView, INameValue nameValue, 
                                                Lazy<DAL.NasImporter> nasImporter, Contracts.Dokumente.IDokumentenManagement dokumentenManagement,
                                                Action markAsImported, Lazy<IUserCommunicator> userCommunicator, Action<string> importRechnungdaten)
        {
            // The NAS importer and the user communicator arrive as Lazy values, so each is created
            // only when an item first reads its Value.
            new AddImportMenuItems(o => IsInRowHeader(gridView), nameValue, nasImporter, dokumentenManagement,
                                     markAsImported, userCommunicator, importRechnungdaten)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddDokumente(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource)
        {
            // The share manager is fetched once per menu build. The last argument is true only
            // when the factory returned a non-null manager.
            var dokumentenShareManager = DokumentenShareManagerFactory.GetShareManger();

            // The items need a row-header popup and the BSDOKU licence module. The row predicate
            // always returns false, and the history flag compares the rights setting with Nein
            // each time it is read.
            new AddDokumentMenuItems(o => new GridViewSelectableRows(gridView),
                                        () => IsInRowHeader(gridView) && GEObüroMain.LizenzManager.Module.BSDOKU,
                                        row => false, o => dataSource(),
                                        DokumentInfoControllerFactory.Create(),
                                        Dokumente.DokumentenManagement.Instance,
                                        new GEObüroParameter(CoreFactory.CreateUserCommunicator(gridView.GridControl),
                                                                () => GEObüroMain.GBEinstellungen),
                                        GEObüroMain.GBEinstellungen,
                                        DruckManager.Instance,
                                        dokumentenShareManager,
                                        new FuncServiceCreator<Contracts.Data.IVorgang>(
                                            () => new Windows.Forms.Controls.Vorgang()),
                                        new DAL.Auftrag.AuftragKorrespondenz(Data.OleDb.GBDB.Instance),
                                        () => GEObüroMain.meineRechte.ShowDocumentHistory != Rechtekonfiguration.DokumentHistorieRechte.Nein,
                                        dokumentenShareManager is object)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddAufträge(this ContextMenu contextMenu, GridView gridView, VELVORAForm velvoraForm, Func<object> dataSource,
                                                Action defaultActionAfterSuccess)
        {
            // The three access rights are fetched once, when the menu is built, and are captured
            // by the lambdas below, which read their Erlaubt flags only when the items call them.
            var zugriffsRechtVorgang = GEObüroMain.getZugriffsRecht("Vorgang", true);
            var zugriffsRechtRechnung = GEObüroMain.getZugriffsRecht("Rechnung", true);
            var zugriffsRechtAuftrag = GEObüroMain.getZugriffsRecht("Auftrag", true);

            // Deletion is gated by DarfAuftragGelöschtWerden. Two save-based conditions are
            // passed: the plain save right, and the save right combined with no archive status and
            // a search or statistics host form.
            new AddAuftragMenuItems(o => dataSource(), () => IsInRowHeader(gridView), o => new GridViewSelectableRows(gridView), 
                                       new UserCommunicator(gridView.GridControl), defaultActionAfterSuccess, Data.OleDb.GBDB.Instance,
                                        () => DarfAuftragGelöschtWerden(dataSource(), velvoraForm, zugriffsRechtAuftrag),
                                        () => zugriffsRechtVorgang.Löschen.Erlaubt, () => zugriffsRechtRechnung.Löschen.Erlaubt, () => zugriffsRechtAuftrag.Löschen.Erlaubt,
                                        () => zugriffsRechtAuftrag.Speichern.Erlaubt,
                                        () => zugriffsRechtAuftrag.Speichern.Erlaubt && !GEObüroMain.meineRechte.Archivstatus && IsSucheOrStatistikContext(velvoraForm),
                                        () => Editors.IoC.CreateBuilder().Build(), 
                                        () => DataSourceManager.GetColumnNameFor("Auftrag", dataSource()),
                                        GBForm.UserID, 
                                        auftragsId => {
                                            // Collects the technical paths for one order. First
                                            // come each program's TechPfade after Konvertiere,
                                            // split on ';', then each configured data path after
                                            // Konvertiere. If Konvertiere returns "A;B", two
                                            // entries are added; a trailing ';' adds an empty
                                            // entry, because Split keeps empty parts.
                                            var daten = GEObüroMain.GBEinstellungen.DatenPfad;
                                            List<string> pfade = new List<string>();
                                            var ersetzer = new Data.VariablenErsetzer();

                                            foreach (TechnischesProgramm prog in GEObüroMain.GBEinstellungen.Programm)
                                                pfade.AddRange(ersetzer
                                                    .Konvertiere(prog.TechPfade, auftragsId)
                                                    .Split(";".ToCharArray()));

                                            foreach (TechnischerDatenPfad pfad in daten)
                                                pfade.Add(ersetzer.Konvertiere(pfad.Pfad, auftragsId));

                                            return pfade.ToArray();
                                        },
                                       text => LogControllerFactory.Controller.Write(text),
                                       velvoraForm.HelpViewer, CreateTechnischeDatenMenuItem,
                                       () => GEObüroMain.gbform.AuftragFilterCombobox.Requery(), 
                                       ids => ArchiviereAufträgeUndAdressen(DataSourceManager.GetColumnNameFor("Auftrag", dataSource()), ids))
                .To(contextMenu);

            return contextMenu;
        }

        public static void ArchiviereAufträgeUndAdressen(string columnName, int[] auftragsIds)
        {
            var filter = new Auftragsliste.AuftragUndDerenAbschnitteFilterQuery(auftragsIds);
            var userCom = new Auftragsliste.AuftragsfilterUserCommunication(
                                new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator()));
            var permission = new Auftragsliste.AuftragsfilterChangePermission();
            // The verifier is supplied as a factory, so the archiver gets a new
            // TechnischeDatenVerifier each time it invokes it.
            var tdv = new Func<IO.ITechnischeDatenVerifier>(() => new TechnischeDatenVerifier());
            var tdp = GEObüroMain.GBEinstellungen;

            // The Lazy is read right after it is built, so the archiver is constructed and run
            // within this call. The user communicator it uses is itself lazy and is created only
            // when first needed.
            var aufträgeUndAdressenArchivieren = new Lazy<Auftragsliste.AufträgeUndAdressenArchivieren>(() =>
                new Auftragsliste.AufträgeUndAdressenArchivieren(Data.OleDb.GBDB.Instance,
                                                                    tdv, tdp,  
                                                                    permission, filter, userCom));
            aufträgeUndAdressenArchivieren.Value.ArchiviereAlleAufträgeUndDerenAdressen();
        }

        public static ContextMenu AddAdresse(this ContextMenu contextMenu, GridView gridView, VELVORAForm velvoraForm, Func<object> dataSource,
                                                Action defaultActionAfterSuccess)
        {
            // As in the order menu, the address rights are read once here and captured by the
            // predicates below.
            var zugriffsRechtAdresse = GEObüroMain.getZugriffsRecht("Adresse", true);

            // Deletion is gated by CanExecuteLöschung. The save-based condition needs the save
            // right, no archive status and a search or statistics host form, and the last delegate
            // opens the Adresse MDI form for the given id.
            new AddAdressMenuItems(o => dataSource(), 
                                      () => IsInRowHeader(gridView),
                                      o => new GridViewSelectableRows(gridView), 
                                      () => DataSourceManager.GetColumnNameFor("Adresse", dataSource()), 
                                      new UserCommunicator(gridView.GridControl),
                                      defaultActionAfterSuccess, Data.OleDb.GBDB.Instance,
                                       () => CanExecuteLöschung(dataSource(), velvoraForm, zugriffsRechtAdresse), 
                                       () => zugriffsRechtAdresse.Speichern.Erlaubt && !GEObüroMain.meineRechte.Archivstatus && IsSucheOrStatistikContext(velvoraForm), 
                                       text => Logger.Info(text),
                                       velvoraForm.HelpViewer, GBForm.UserID, new CallerParameter(), 
                                       Drucken.AdressAufkleberGenerator.Instance, 
                                       adressId => GEObüroMain.gbform.ShowMdiForm("Adresse", adressId))
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddVisualisieren(this ContextMenu contextMenu, GridView gridView, Func<DataTable> table, Func<VisualisierungsArt> getCurrentVisualisierungsArt)
        {
            // The visualisation controller is fetched from the main form each time it is
            // requested, not captured at build time.
            new AddVisualisierenMenuItem(() => GEObüroMain.gbform.GetVisualisierungControl().VisualisierenController, 
                                         () => IsInRowHeader(gridView),
                                         o => new GridViewSelectableRows(gridView), 
                                         o => table(), 
                                         getCurrentVisualisierungsArt, 
                                         new UserCommunicator(gridView.GridControl),
                                         Data.OleDb.GBDB.Instance)
                .To(contextMenu);
            
            return contextMenu;
        }

        public static ContextMenu AddExpressSchriftverkehr(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource,
                                                Action<object[]> openExpressSchriftverkehr)
        {
            // The only condition built here is the row-header test; the open action receives the
            // object array that the menu item supplies.
            new AddExpressSchriftverkehrMenuItem(() => IsInRowHeader(gridView),
                                                 o => new GridViewSelectableRows(gridView),
                                                 o => dataSource(), openExpressSchriftverkehr)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddVorOrtTermine(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource,
                                                                                 Func<bool> canExecuteVorgängeSchließen,
                                                                                 Action<object[]> schließeVorgänge,
                                                                                 Func<bool> canExecuteOpenSchriftverkehr,
                                                                                 Action<object[]> öffneSchriftverkehr)
        {
            // The close condition is used twice: combined with the row header as the item's
            // general condition, and passed on its own for the close action. Opening
            // correspondence has its own separate condition.
            new AddVorOrtTermineMenuItem(() => IsInRowHeader(gridView) && canExecuteVorgängeSchließen(),
                                         o => new GridViewSelectableRows(gridView),
                                         o => dataSource(),
                                         canExecuteVorgängeSchließen,
                                         schließeVorgänge, 
                                         canExecuteOpenSchriftverkehr,
                                         öffneSchriftverkehr)
                .To(contextMenu);

            return contextMenu;
        }

        public static ContextMenu AddResetPasswords(this ContextMenu contextMenu, GridView gridView, Func<object> dataSource,
                                            Action<object[]> resetPasswords)
        {
            // Password reset is offered on the row-header test alone; the reset action receives
            // the objects chosen by the menu item.
            new AddResetPasswordsMenuItem(() => IsInRowHeader(gridView),
                                                 o => new GridViewSelectableRows(gridView),
                                                 o => dataSource(), resetPasswords)
                .To(contextMenu);

            return contextMenu;
        }

        private static void ContextMenu_Popup(object sender, EventArgs e)
        {
            // Recording the position at popup time means later checks use where the menu opened,
            // not where the cursor is when an item is evaluated; Cursor.Position is in screen
            // coordinates.
            popupMousePosition = System.Windows.Forms.Cursor.Position;
        }

        private static bool IsInRowHeader(GridView gridView)
        {
            // Point.Empty marks "no popup recorded", so a popup at exactly screen position (0,0)
            // is also treated as not on the row header.
            if (popupMousePosition == Point.Empty)
            {
                return false;
            }
            return gridView.IsOnRowHeader(popupMousePosition);
        }

        private static bool IsSucheOrStatistikContext(VELVORAForm velvoraForm)
        {
            // A form that is not a FormDetail, or one without an ObjektControl, yields null here
            // and ends as false.
            var control = (velvoraForm as FormDetail)?.ObjektControl;

            // Search forms qualify by their type, whereas the individual statistics qualify only
            // by the control name below.
            if (control is Windows.Forms.Controls.GBSuche) return true;
            return (control as Control)?.Name == "ObjektIndividuelle_Statistik";
        }

        private static bool CanExecuteLöschung(object dataSource, VELVORAForm velvoraForm, GBZugriffsrecht zugriffsRechtAdresse)
        {
            // Address deletion needs delete and save rights, a search or statistics host form, and
            // a column mapped as "Adresse" in the data source; a null column name blocks it.
            return zugriffsRechtAdresse.Löschen.Erlaubt && zugriffsRechtAdresse.Speichern.Erlaubt &&
                   IsSucheOrStatistikContext(velvoraForm) && DataSourceManager.GetColumnNameFor("Adresse", dataSource) != null;
        }

        private static bool DarfAuftragGelöschtWerden(object dataSource, VELVORAForm velvoraForm, GBZugriffsrecht zugriffsRechtAuftrag)
        {
            // Uses the same rule as address deletion, except that an order list (GBAuftragsliste)
            // also counts as a host and the column looked up is "Auftrag".
            return zugriffsRechtAuftrag.Löschen.Erlaubt && zugriffsRechtAuftrag.Speichern.Erlaubt &&
                   IsAuftragContext(velvoraForm) && DataSourceManager.GetColumnNameFor("Auftrag", dataSource) != null;
        }

        private static bool IsAuftragContext(VELVORAForm velvoraForm)
        {
            var control = (velvoraForm as FormDetail)?.ObjektControl;

            if (control is Windows.Forms.Controls.GBSuche || control is Windows.Forms.Controls.GBAuftragsliste) return true;
            return (control as Control)?.Name == "ObjektIndividuelle_Statistik";
        }

        private static Core.Forms.Components.ContextMenuItem CreateTechnischeDatenMenuItem()
        {
            // Invoked through a delegate, so the item is built only when needed. The wrapper
            // registered for the main form's technical-data bar item is cast to
            // TechnischeDatenWrapper, and the cast throws if a different wrapper is registered.
            return new Windows.Forms.Components.TechnischeDatenMenuItem((Windows.Forms.Components.TechnischeDatenWrapper)GEObüroMain.gbform.barItemExtender.GetWrapper(GEObüroMain.gbform.barSubItemTechnischeDaten));
        }
    }
}
