/*
 * Drives a wizard that takes one Auftrag by id, gathers its addresses, Gemarkungen, Ansätze and
 * extra data through lazily created controllers, builds an auftragType from them and exports it as
 * an XML file. Changing CurrentPage runs a per-page init action, so data is loaded only when the
 * user reaches the page that needs it, and reaching ProgrammEnde ends the application. Changing
 * SelectedAuftragId nulls every cached data source and reloads the Auftrag, so the next page inits
 * fetch fresh data for the new id. Every setter funnels through OnPropertyChanged, which can also
 * redirect the first page change straight to the Ansätze page.
 */
using VELVORA.AuftragsexportSN;
using VELVORA.AuftragsexportSN.Contracts;
using VELVORA.AuftragsexportSN.Controller;
using VELVORA.AuftragsexportSN.Data;
using VELVORA.AuftragsexportSN.Enums;
using VELVORA.AuftragsexportSN.Services;
using VELVORA.AuftragsexportSNExport.Contracts;
using VELVORA.AuftragsexportSNExport.Data;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.PortalSnExport.Contracts;
using PortalSNExport.Model.PortalSn;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.AuftragsexportSNExport
{
    /// <summary>
    /// Implements INotifyPropertyChanged by hand: each setter returns early on an unchanged value,
    /// reads the old value, stores the new one, runs its side effects and only then calls
    /// OnPropertyChanged with before and after.
    /// </summary>
    class MainViewModel : IMainViewModel, INotifyPropertyChanged
    {
        private readonly IApplicationExitController applicationExitController;

        /// <summary>
        /// Holds the enum's default until the first assignment; the start-page skip treats a change
        /// away from WizardPage.None as the first page change of the run.
        /// </summary>
        private WizardPage currentPage;
        /// <summary>
        /// Every collaborator except the exit controller is wrapped in Lazy, so each one is created
        /// on its first .Value access; the Ansatz controller, for example, is not created before
        /// the Ansätze page init or the Auftrag build needs it.
        /// </summary>
        private readonly Lazy<IPageController> pageController;
        private readonly Lazy<IUserCommunicator> communicator;
        private readonly Lazy<IAuftragController> auftragController;
        private readonly Lazy<IGEObüroIntegrationController> geobüroIntegrationController;
        private readonly Lazy<ShowDirectoryService> showDirectoryService;
        private readonly Lazy<SaveFileService> getSaveFilePathsService;
        private Lazy<IAdressController> AdressController;
        private Lazy<IAuftragGemarkungController> AuftragGemarkungController;
        private Lazy<IAnsatzController> AnsatzController;
        private Lazy<IAuftragsexportSNController> ExportToPortalSnController;
        private Lazy<IZusätzlichedatenController> ZusätzlichedatenController;
        private readonly Lazy<SuchpfadeService> suchpfadeService;
        private readonly Lazy<WizardPageDescisions> wizardPageDescisions;
        private readonly Lazy<IDialogSettingsController> dialogSettingsController;
        private readonly Lazy<TypeBuilder> typeBuilder;
        public event PropertyChangedEventHandler PropertyChanged;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Expression-bodied, so a new dictionary is built on every read. Pages with an empty
        /// action need no preparation, while Ansätze, PortalSnExport and ProgrammEnde load data or
        /// exit. A WizardPage not listed here would make the indexer in OnCurrentPageChanged throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<WizardPage, Action> pageToInitViewMap => new Dictionary<WizardPage, Action>
        {
            { WizardPage.None, () => { } },
            { WizardPage.Start, () => { } },
            { WizardPage.GEObüroIntegration,() => { } },
            { WizardPage.GEObüroFehlendeDaten, () => { } },
            { WizardPage.Ansätze,InitAnsätzePage},
            { WizardPage.PortalSnExport, InitZusammenfassung },
            { WizardPage.ProgrammEnde, InitFinishPage },
        };

        /// <summary>
        /// Only stores the dependencies and builds the commands; no Lazy is resolved here, because
        /// the command delegates read .Value only when they execute or are queried.
        /// </summary>
        public MainViewModel(
            Lazy<IPageController> pageController,
            Lazy<IUserCommunicator> communicator,
            Lazy<IAuftragController> auftragController,
            Lazy<IAdressController> adressController,
            Lazy<IAuftragGemarkungController> auftragGemarkungController,
            Lazy<IAnsatzController> ansatzController,
            Lazy<IAuftragsexportSNController> exportToPortalSnController,
            Lazy<IZusätzlichedatenController> zusätzlichedatenController,
            Lazy<SuchpfadeService> suchpfadeService,
            Lazy<IGEObüroIntegrationController> geobüroIntegrationController,
            Lazy<ShowDirectoryService> showDirectory,
            Lazy<SaveFileService> getSaveFilePaths,
            Lazy<WizardPageDescisions> wizardPageDescisions,
            Lazy<IDialogSettingsController> dialogSettingsController,
            IApplicationExitController applicationExitController,
            Lazy<TypeBuilder> typeBuilder)
        {
            this.typeBuilder = typeBuilder;
            this.applicationExitController = applicationExitController;
            this.wizardPageDescisions = wizardPageDescisions;
            this.suchpfadeService = suchpfadeService;
            this.dialogSettingsController = dialogSettingsController;
            this.pageController = pageController;
            this.communicator = communicator;
            this.auftragController = auftragController;
            this.geobüroIntegrationController = geobüroIntegrationController;
            showDirectoryService = showDirectory;
            this.getSaveFilePathsService = getSaveFilePaths;
            AdressController = adressController;
            AnsatzController = ansatzController;
            AuftragGemarkungController = auftragGemarkungController;
            ExportToPortalSnController = exportToPortalSnController;
            ZusätzlichedatenController = zusätzlichedatenController;
            // Integration is offered only while the controller reports that it is not yet
            // integrated.
            IntegrateCommand = new DefaultCommand(_ => this.geobüroIntegrationController.Value.AddToExterneProgramme(),
                                                  _ => !this.geobüroIntegrationController.Value.IsIntegrated());
            // CanExecute passes false for the do-not-show flag, so this command follows the
            // controller's need for extra data regardless of the user's dialog setting, unlike the
            // start-page skip.
            CreateZusätzlichedatenCommand = new DefaultCommand(
                                                           _ => ZusätzlichedatenController.Value.CreateZusätzlicheDaten(),
                                                           _ => CanCreateZusätzlicheDaten());
            ExportCommand = new DefaultCommand(_ => ExportToPortalSn());
            // Next and Prev ask the page controller for the neighbouring page and share the same
            // guard, so a page that forbids leaving blocks both directions.
            NextCommand = new DefaultCommand(_ => CurrentPage = this.pageController.Value.GetNextPage(CurrentPage), 
                                             _ => this.wizardPageDescisions.Value.IsAllowedToLeaveThePage(CurrentPage));
            PrevCommand = new DefaultCommand(_ => CurrentPage = this.pageController.Value.GetPrevPage(CurrentPage),
                                             _ => this.wizardPageDescisions.Value.IsAllowedToLeaveThePage(CurrentPage));
            // Cancel jumps to ProgrammEnde, whose init action calls Exit(0).
            AbbrechenCommand = new DefaultCommand(_ => CurrentPage = WizardPage.ProgrammEnde);


            // The export action only picks the path and writes the file; this Executed handler
            // then shows the message, opens the folder and ends the wizard.
            this.ExportCommand.Executed += ShowMessageAfterExportAndFinish;
        }
        public WizardPage CurrentPage
        {
            get
            {
                return currentPage;
            }
            set
            {
                if (currentPage == value)
                    return;

                // The order matters: the field is set and the page init runs before
                // PropertyChanged, so bound views see data already loaded for the new page.
                // OnPropertyChanged may swallow this notification and switch to Ansätze instead.
                var before = CurrentPage;
                currentPage = value;
                OnCurrentPageChanged();
                var after = CurrentPage;
                OnPropertyChanged(nameof(CurrentPage), before, after);
            }
        }

        private void OnCurrentPageChanged()
        {
            pageToInitViewMap[CurrentPage]();
            logger.Info($"Seite '{CurrentPage}' wurde geladen");
        }

        public void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Example: the first change from None to Start with SelectedAuftragId = 42 and no
            // extra data required switches to Ansätze and returns true, so no event is raised for
            // Start. The nested assignment raises its own CurrentPage event with before = Start,
            // which does not enter the skip again.
            var isJumpedOverStartPage = JumpOverStartPageIfUserSetAuftragsId(propertyName, before, after);
            if (isJumpedOverStartPage)
                return;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool JumpOverStartPageIfUserSetAuftragsId(string propertyName, object before, object after)
        {
            // Only CurrentPage changes qualify; notifications for pageToInitViewMap and every
            // other property leave here.
            var firstPageHasBeenChef = propertyName == nameof(CurrentPage);
            if (!firstPageHasBeenChef)
                return false;

            var isAppStarting = IsFirstStart(before);
            if (!isAppStarting)
                return false;

            // The id must already be set before the first page change, otherwise the Start page is
            // shown.
            if (!IsAuftragIdDefinedByUser())
                return false;

            // When the controller reports extra data still needed, given the user's do-not-show
            // setting, the Start page is kept.
            var isZusätzlicheDatenCreationRequired = IsZusätzlicheDatenCreationRequired();
            if (isZusätzlicheDatenCreationRequired)
                return false;

            logger.Info($"Überspringe Startseite, da AuftragsId definiert");
            // The Start page's init action has already run by now; it is empty, so nothing needs
            // undoing.
            SetCurrentPage(WizardPage.Ansätze);
            return true;
        }

        private bool IsZusätzlicheDatenCreationRequired()
        {
            // Passes the persisted do-not-show flag, so the user's dialog setting takes part in
            // deciding whether the Start page may be skipped.
            return ZusätzlichedatenController.Value.IsZusätzlicheDatenCreationRequired(DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen);
        }
        private bool CanCreateZusätzlicheDaten()
        {
            return ZusätzlichedatenController.Value.IsZusätzlicheDatenCreationRequired(false);
        }

        private bool IsAuftragIdDefinedByUser()
        {
            // Any non-null id counts, including 0 or negative values; no range is checked.
            return SelectedAuftragId != null;
        }

        private bool IsFirstStart(object before)
        {
            // True only when the previous page was None, that is for an assignment away from it.
            return WizardPage.None.Equals(before);
        }

        private void InitFinishPage()
        {
            logger.Info($"InitFinishPage");
            // Reaching ProgrammEnde ends the application with exit code 0, both after Abbrechen
            // and after an export that produced a path.
            applicationExitController.Exit(0);
        }

        private void InitZusammenfassung()
        {
            logger.Info($"InitZusammenfassung");
            // Gemarkungen and addresses are fetched only if not cached; fetching reads
            // SelectedAuftragId.Value, which throws InvalidOperationException when the id is null.
            LoadFlurstücke();
            SetAdressenDataSource();

            // Anlass and Hinweis are written onto SelectedAuftrag again here, so values changed in
            // the extra-data controller since the Auftrag was selected reach the export.
            SetAnlassToAuftrag(SelectedAuftrag);
            SetHinweisToAuftrag(SelectedAuftrag);
            
            // Setting Auftrag regenerates Zusammenfassung through OnAuftragChanged. This is the
            // object ExportCommand later writes; it is not rebuilt at export time.
            Auftrag = CreateAuftrag();
        }

        private auftragType CreateAuftrag()
        {
            logger.Debug($"CreateAuftrag");
            // The controller picks its result from the Ansätze list loaded on the Ansätze page.
            var ansätze = GetSelectedAnsätze();
            return typeBuilder.Value.CreateAuftragType(SelectedAuftrag,
                                                       Adressen,
                                                       AuftragGemarkungen,
                                                       ansätze);
        }

        private IEnumerable<IAnsatz> GetSelectedAnsätze()
        {
            return AnsatzController.Value.GetSelectedAnsätzeOrNull(Ansätze);
        }

        private void SetZusätzlichedatenAuftragId()
        {
            logger.Debug($"SetZusätzlichedatenAuftragId: AuftragId={SelectedAuftragId}");
            // A null id leaves the controller's AuftragID as it is.
            if (SelectedAuftragId == null)
                return;

            ZusätzlichedatenController.Value.AuftragID = SelectedAuftragId.Value;
        }

        private void InitAnsätzePage()
        {
            // An existing list is kept, so revisiting the page reuses the same objects instead of
            // reloading; ClearProperties nulls it when the id changes.
            var existAnsätzeDataSource = ExistAnsätzeDataSource();
            if (existAnsätzeDataSource)
                return;

            Ansätze = CreateAnsätzeDataSource();
        }

        private IEnumerable<IAnsatz> CreateAnsätzeDataSource()
        {
            // Requires SelectedAuftragId; reaching this page without one throws at .Value.
            return AnsatzController.Value.GetAnsätze(SelectedAuftragId.Value);
        }
        private bool ExistAnsätzeDataSource()
        {
            return Ansätze != null;
        }
        private void LoadFlurstücke()
        {
            logger.Info($"LoadFlurstücke");

            if (!ExistGemarkungDataSource())
                AuftragGemarkungen = CreateGemarkungDataSource();

            // Logs the list through its elements' ToString.
            logger.Debug("Loaded " + string.Join(", ", AuftragGemarkungen));
        }

        private IEnumerable<IAuftragGemarkung> CreateGemarkungDataSource()
        {
            var auftragID = SelectedAuftragId.Value;
            return AuftragGemarkungController.Value.GetAuftragGemarkunden(auftragID);
        }
        private bool ExistGemarkungDataSource()
        {
            return AuftragGemarkungen != null;
        }
        private void SetAdressenDataSource()
        {
            var existAdressenDataSource = ExistAdressenDataSource();
            if (existAdressenDataSource)
                return;

            // The controller returns a BindingList, stored in the IEnumerable-typed property.
            Adressen = CreateAdressenDataSource();
        }
        private bool ExistAdressenDataSource()
        {
            return Adressen != null;
        }
        private BindingList<IAdresse> CreateAdressenDataSource()
        {
            var auftragsId = SelectedAuftragId.Value;
            return AdressController.Value.GetAdressenBy(auftragsId);
        }
        public DefaultCommand AbbrechenCommand { get; }
        public DefaultCommand NextCommand { get; }
        public DefaultCommand PrevCommand { get; }
        public DefaultCommand ExportCommand { get; }
        public DefaultCommand IntegrateCommand { get; }
        public DefaultCommand CreateZusätzlichedatenCommand { get; }
        /// <summary>
        /// Has no field of its own: getter and setter go straight to the dialog settings
        /// controller, and before and after are read back from it, so the event reports what the
        /// controller actually holds.
        /// </summary>
        public bool DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen
        {
            get
            {
                return dialogSettingsController.Value.GetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen();
            }
            set
            {
                if (DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen == value)
                    return;

                var before = DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
                dialogSettingsController.Value.SetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen(value);
                var after = DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
                OnPropertyChanged(nameof(DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen), before, after);
            }
        }
        private int? selectedAuftragId;

        public int? SelectedAuftragId
        {
            get
            {
                return selectedAuftragId;
            }
            set
            {
                if (selectedAuftragId == value)
                    return;

                var before = SelectedAuftragId;
                selectedAuftragId = value;
                // Raises a change for pageToInitViewMap before reloading; since the name is not
                // CurrentPage, this never triggers the start-page skip.
                OnPropertyChanged(nameof(pageToInitViewMap), null, pageToInitViewMap);
                // Clearing and reloading happen before the SelectedAuftragId event, so listeners
                // of that event already see the new SelectedAuftrag.
                OnSelectedAuftragIdChanged();
                var after = SelectedAuftragId;
                OnPropertyChanged(nameof(SelectedAuftragId), before, after);
            }
        }

        private void OnSelectedAuftragIdChanged()
        {
            // Caches are nulled first so the page inits reload for the new id; a null id still
            // clears everything and leaves SelectedAuftrag null.
            ClearProperties();
            SetZusätzlichedatenAuftragId();
            SetSelectedAuftrag();
        }

        private void SetSelectedAuftrag()
        {
            logger.Debug($"SetSelectedAuftrag: AuftragId={SelectedAuftragId}");
            // Storing the loaded Auftrag runs SelectedAuftrag's setter, which stamps Anlass and
            // Hinweis on it and passes its Auftragsart short name to the extra-data controller.
            SelectedAuftrag = SelectedAuftragId != null
                                  ? auftragController.Value.GetAuftrag(SelectedAuftragId.Value)
                                  : null;
        }

        private void ClearProperties()
        {
            logger.Debug($"ClearProperties");
            // Each setter still raises its own events, including one for pageToInitViewMap per
            // cleared data source. Auftrag and Zusammenfassung are not cleared and keep their last
            // built values until PortalSnExport is entered again.
            Adressen = null;
            AuftragGemarkungen = null;
            Ansätze = null;
            // The private setters of these three id arrays are called only here, always with null.
            SelectedAdressIds = null;
            SelectedFFmIds = null;
            SelectedKostenträgerIds = null;
            SelectedAuftrag = null;
        }

        private int[] selectedAdressIds;
        public int[] SelectedAdressIds
        {
            get
            {
                return selectedAdressIds;
            }
            private set
            {
                // Compares array references, so a new array holding the same ids still raises the
                // event.
                if (selectedAdressIds == value)
                    return;

                var before = SelectedAdressIds;
                selectedAdressIds = value;
                OnPropertyChanged(nameof(SelectedAdressIds), before, SelectedAdressIds);
            }
        }

        private int[] selectedKostenträgerIds;
        public int[] SelectedKostenträgerIds
        {
            get
            {
                return selectedKostenträgerIds;
            }
            private set
            {
                if (selectedKostenträgerIds == value)
                    return;

                var before = SelectedKostenträgerIds;
                selectedKostenträgerIds = value;
                OnPropertyChanged(nameof(SelectedKostenträgerIds), before, SelectedKostenträgerIds);
            }
        }

        private IAuftrag selectedAuftrag;

        public IAuftrag SelectedAuftrag
        {
            get
            {
                return selectedAuftrag;
            }
            private set
            {
                // Equals(object, object) uses the Auftrag's own Equals if it overrides it,
                // otherwise reference identity.
                if (Equals(selectedAuftrag, value))
                    return;

                var before = SelectedAuftrag;
                selectedAuftrag = value;
                OnPropertyChanged(nameof(pageToInitViewMap), null, pageToInitViewMap);
                OnSelectedAuftragChanged();
                var after = SelectedAuftrag;
                OnPropertyChanged(nameof(SelectedAuftrag), before, after);
            }
        }

        private void OnSelectedAuftragChanged()
        {
            // These write into the IAuftrag instance itself, which is the object later given to
            // the type builder. A null Auftrag skips both and sets the controller's short name to
            // null.
            SetAnlassToAuftrag(SelectedAuftrag);
            SetHinweisToAuftrag(SelectedAuftrag);
            SetAuftragsartKurznameToZusätzlichedaten();
        }

        private void SetAuftragsartKurznameToZusätzlichedaten()
        {
            ZusätzlichedatenController.Value.AuftragsartKurzname = SelectedAuftrag?.AuftragsartKurzname;
        }

        private int[] selectedFFmIds;
        public int[] SelectedFFmIds
        {
            get
            {
                return selectedFFmIds;
            }
            private set
            {
                if (selectedFFmIds == value)
                    return;

                var before = SelectedFFmIds;
                selectedFFmIds = value;
                OnPropertyChanged(nameof(SelectedFFmIds), before, SelectedFFmIds);
            }
        }

        private IEnumerable<IAdresse> adressen;
        public IEnumerable<IAdresse> Adressen
        {
            get
            {
                return adressen;
            }
            private set
            {
                if (Equals(adressen, value))
                    return;

                var before = Adressen;
                adressen = value;
                OnPropertyChanged(nameof(pageToInitViewMap), null, pageToInitViewMap);
                OnPropertyChanged(nameof(Adressen), before, Adressen);
            }
        }

        private IEnumerable<IAnsatz> ansätze;
        public IEnumerable<IAnsatz> Ansätze
        {
            get
            {
                return ansätze;
            }
            private set
            {
                if (Equals(ansätze, value))
                    return;

                var before = Ansätze;
                ansätze = value;
                OnPropertyChanged(nameof(pageToInitViewMap), null, pageToInitViewMap);
                OnPropertyChanged(nameof(Ansätze), before, Ansätze);
            }
        }
        private IEnumerable<IAuftragGemarkung> auftragGemarkungen;
        public IEnumerable<IAuftragGemarkung> AuftragGemarkungen
        {
            get
            {
                return auftragGemarkungen;
            }
            private set
            {
                if (Equals(auftragGemarkungen, value))
                    return;

                var before = AuftragGemarkungen;
                auftragGemarkungen = value;
                OnPropertyChanged(nameof(pageToInitViewMap), null, pageToInitViewMap);
                OnPropertyChanged(nameof(AuftragGemarkungen), before, AuftragGemarkungen);
            }
        }

        private string zusammenfassung;
        public string Zusammenfassung
        {
            get
            {
                return zusammenfassung;
            }
            set
            {
                // Ordinal comparison: a text that differs only in case still counts as a change.
                if (string.Equals(zusammenfassung, value, StringComparison.Ordinal))
                    return;

                var before = Zusammenfassung;
                zusammenfassung = value;
                OnPropertyChanged(nameof(Zusammenfassung), before, Zusammenfassung);
            }
        }

        private void ShowMessageAfterExportAndFinish(object sender, EventArgs e)
        {
            logger.Info($"ShowMessageAfterExportAndFinish");
            // A blank ExportFilePath means ExecuteAuftragExport wrote nothing, so no message is
            // shown and the wizard stays on its page.
            if (IsExportFilePathEmpty())
                return;

            ShowInfoExportFinished();
            ShowDirectoryOfExportFile();
            // Ends the application through InitFinishPage.
            SetCurrentPage(WizardPage.ProgrammEnde);
        }
        private void SetCurrentPage(WizardPage wizardPage)
        {
            CurrentPage = wizardPage;
        }
        private bool IsExportFilePathEmpty()
        {
            return string.IsNullOrWhiteSpace(ExportFilePath);
        }
        private void ShowInfoExportFinished()
        {
            communicator.Value.Info("Export als XML-Datei", $"Die Datei \"{ExportFilePath}\" wurde erfolgreich exportiert.");
        }
        private void ShowDirectoryOfExportFile()
        {
            showDirectoryService.Value.ShowDirectory(ExportFilePath);
        }

        private string exportFilePath;
        public string ExportFilePath
        {
            get
            {
                return exportFilePath;
            }
            private set
            {
                if (string.Equals(exportFilePath, value, StringComparison.Ordinal))
                    return;

                var before = ExportFilePath;
                exportFilePath = value;
                OnPropertyChanged(nameof(ExportFilePath), before, ExportFilePath);
            }
        }

        private auftragType auftrag;
        public auftragType Auftrag
        {
            get
            {
                return auftrag;
            }
            set
            {
                if (Equals(auftrag, value))
                    return;

                var before = Auftrag;
                auftrag = value;
                OnAuftragChanged();
                var after = Auftrag;
                OnPropertyChanged(nameof(Auftrag), before, after);
            }
        }

        private void OnAuftragChanged()
        {
            // The summary is regenerated from the new Auftrag; a result equal by ordinal
            // comparison raises no Zusammenfassung event.
            Zusammenfassung = ZusammenfassungGenerator.GetZusammenfassung(Auftrag);
        }

        private void ExportToPortalSn()
        {
            logger.Info($"ExportToPortalSn");
            // Path selection comes first; ExecuteAuftragExport checks it again and writes nothing
            // when it is blank.
            SetExportFilePath(SelectedAuftrag);
            ExecuteAuftragExport();
        }

        private void SetAnlassToAuftrag(IAuftrag selectedAuftrag)
        {
            logger.Debug($"SetAnlassToAuftrag: AuftragId={selectedAuftrag?.Id}");
            if (selectedAuftrag == null)
                return;

            selectedAuftrag.Anlass = ZusätzlichedatenController.Value.GetAuftragsAnlass();
        }

        private void SetHinweisToAuftrag(IAuftrag selectedAuftrag)
        {
            logger.Debug($"SetHinweisToAuftrag: AuftragId={selectedAuftrag?.Id}");
            if (selectedAuftrag == null)
                return;

            selectedAuftrag.Hinweis = ZusätzlichedatenController.Value.GetAuftragshinweis();
        }

        private void ExecuteAuftragExport()
        {
            logger.Info($"Exportiere Auftrag mit Id {SelectedAuftragId} und Exportpfad ist '{ExportFilePath}'");
            if (string.IsNullOrWhiteSpace(ExportFilePath))
                return;

            // Writes the Auftrag built when the PortalSnExport page was entered, not a fresh one.
            ExportToPortalSnController.Value.Export(Auftrag, ExportFilePath);
        }

        private void SetExportFilePath(IAuftrag selectedAuftrag)
        {
            logger.Debug($"SetExportFilePath: AuftragId={selectedAuftrag?.Id}");
            // The initial directory comes from the search-path service by SelectedAuftragId and
            // the file name from the static ExportToPortalSnCController. Both need a selected
            // Auftrag, since selectedAuftrag.Id and SelectedAuftragId.Value are read without a
            // null check.
            var initialDirectory = GetSuchPfadInitialDirectory();
            var initialFileName = GetInitialFileName(selectedAuftrag);

            ExportFilePath = GetSaveFilePath(initialDirectory, initialFileName, selectedAuftrag.Id);
        }
        private string GetSaveFilePath(string initialDirectory, string initialFileName, int auftragId)
        {
            // Returns the path given back by the save-file service, seeded with directory, file
            // name and Auftrag id.
            return getSaveFilePathsService.Value.GetSaveFilePaths(initialDirectory, initialFileName, auftragId);
        }

        private string GetInitialFileName(IAuftrag selectedAuftrag)
        {
            // Uses the static ExportToPortalSnCController, not the injected
            // ExportToPortalSnController field.
            return ExportToPortalSnCController.GetInitialFileName(selectedAuftrag);
        }

        private string GetSuchPfadInitialDirectory()
        {
            return suchpfadeService.Value.GetInitialDirectory(SelectedAuftragId.Value);
        }
    }
}
