/*
 * Drives wizard navigation through CurrentPage. Next and Prev ask the page controller for the
 * adjacent page and are enabled only while wizardPageDescisions allows leaving the current page.
 * Abbrechen jumps to ProgrammEnde. Each real page change runs the matching entry of
 * pageInitActions and then raises PropertyChanged. One exception applies on the first change away
 * from WizardPage.None: if an AuftragId was passed in and no additional data has to be created,
 * the target is replaced by Ansätze. DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen reads and
 * writes its value through the settings controller rather than holding it.
 */
using VELVORA.AuftragsexportSNExport.Contracts.Controllers;
using VELVORA.AuftragsexportSNExport.Contracts.ViewModels;
using VELVORA.AuftragsexportSNExport.Model.Enums;
using VELVORA.Core.Commands;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using WizardPage = VELVORA.AuftragsexportSNExport.Model.Enums.WizardPage;

namespace VELVORA.AuftragsexportSNExport.BL.ViewModels
{
    internal class NavigationViewModel : INavigationViewModel, INotifyPropertyChanged
    {
        private readonly Lazy<IPageController> pageController;
        private readonly Lazy<WizardPageDescisions> wizardPageDescisions;
        private readonly Lazy<IDialogSettingsController> dialogSettingsController;
        private readonly int? auftragId;
        /// <summary>
        /// Pages without an entry here change without running any init action.
        /// </summary>
        private readonly Dictionary<WizardPage, Action> pageInitActions;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public event PropertyChangedEventHandler PropertyChanged;

        public NavigationViewModel(
            Lazy<IPageController> pageController,
            Lazy<WizardPageDescisions> wizardPageDescisions,
            Lazy<IDialogSettingsController> dialogSettingsController,
            Dictionary<WizardPage, Action> pageInitActions,
            int? auftragId)
        {
            this.pageController = pageController;
            this.wizardPageDescisions = wizardPageDescisions;
            this.dialogSettingsController = dialogSettingsController;
            this.pageInitActions = pageInitActions;
            this.auftragId = auftragId;

            NextCommand = new DefaultCommand(
                _ => CurrentPage = this.pageController.Value.GetNextPage(CurrentPage),
                _ => this.wizardPageDescisions.Value.IsAllowedToLeaveThePage(CurrentPage));

            PrevCommand = new DefaultCommand(
                _ => CurrentPage = this.pageController.Value.GetPrevPage(CurrentPage),
                _ => this.wizardPageDescisions.Value.IsAllowedToLeaveThePage(CurrentPage));

            AbbrechenCommand = new DefaultCommand(
                _ => CurrentPage = WizardPage.ProgrammEnde);
        }

        private WizardPage hn;
        // Notified by hand; DoNotNotify keeps a second notification and init call from being
        // woven in.
        [PropertyChanged.DoNotNotify]
        public WizardPage CurrentPage
        {
            get => hn;
            set
            {
                // Setting the same page again neither notifies nor re-runs its init action.
                if (hn == value) return;
                // The previous page is captured before assignment so that the skip check can tell
                // whether this is the first change away from None.
                var before = CurrentPage;
                hn = value;
                var after = CurrentPage;
                OnPropertyChanged(nameof(CurrentPage), before, after);
            }
        }

        public void OnPropertyChanged(string propertyName, object before, object after)
        {
            // Trace with auftragId 42 and no additional data needed: setting the first page from
            // None enters the skip check, which sets Ansätze. In that nested call the previous
            // page is no longer None, so Ansätze' init action runs and PropertyChanged is raised.
            // The outer call then returns here, so the first page's init action and notification
            // never happen.
            if (ÜberspringeStartPageIfUserSetAuftragsId(propertyName, before, after)) return;

            if (propertyName == nameof(CurrentPage))
            {
                OnCurrentPageChanged();
                logger.Info($"Seite '{CurrentPage}' wurde geladen");
            }
            // Also reached for the dialog flag property; that path raises only the event and runs
            // no init action.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnCurrentPageChanged()
        {
            if (pageInitActions.TryGetValue(CurrentPage, out var act))
                act.Invoke();
        }

        /// <summary>
        /// Wenn man das Programm mit einer Argument startet, wird die AuftragsId definiert und die StartPage ist ungültig.
        /// </summary>
        private bool ÜberspringeStartPageIfUserSetAuftragsId(string propertyName, object before, object after)
        {
            if (propertyName != nameof(CurrentPage)) return false;
            if (!IsFirstStart(before)) return false;
            if (!IsAuftragIdDefinedByUser()) return false;
            // The cheap checks come first; this one consults wizardPageDescisions and reads the
            // dialog flag from settings.
            if (IsZusätzlicheDatenCreationRequired()) return false;

            logger.Info("Überspringe Startseite, da AuftragsId definiert");
            // Re-enters the setter, which performs the normal change handling for Ansätze.
            CurrentPage = WizardPage.Ansätze;
            return true;
        }

        private bool IsZusätzlicheDatenCreationRequired() => wizardPageDescisions.Value.IsZusätzlicheDatenCreationRequired(DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen);

        private bool IsAuftragIdDefinedByUser() => auftragId is not null;

        /// <summary>
        /// Equals on the enum compares against the boxed previous value, so a previous page of None
        /// counts as the first start.
        /// </summary>
        private static bool IsFirstStart(object before) => WizardPage.None.Equals(before);

        public DefaultCommand AbbrechenCommand { get; }
        public DefaultCommand NextCommand { get; }
        public DefaultCommand PrevCommand { get; }

        public bool DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen
        {
            // Each read goes to the settings controller; nothing is cached here.
            get => dialogSettingsController.Value.GetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen();
            set
            {
                if (DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen == value) return;

                var before = DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
                dialogSettingsController.Value.SetDialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen(value);
                // The new value is read back through the getter after the write, not taken from
                // value.
                var after = DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen;
                OnPropertyChanged(nameof(DialogZusätzlicheDatenHinzufügenNichtMehrAnzeigen), before, after);
            }
        }
    }
}
