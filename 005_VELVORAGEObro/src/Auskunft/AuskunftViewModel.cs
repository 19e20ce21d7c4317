/*
 * Holds the state of the Auskunft search screen: the search text, four filter switches, a
 * full-text index statistic and a flag telling whether results exceeded the row limit. The Firma,
 * Auftragsliste and Adressliste filters each pair a stored wish with a CanChange flag, and the
 * public value is their AND, so each setter notifies both properties. On construction it switches
 * the filters on, hooks the load command so that search parameters are pushed to the controller
 * before every load, and checks that the full-text index is usable. Each load refreshes the
 * statistic first and reads the limit flag afterwards.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Auskunft
{
    public class AuskunftViewModel : GridViewModel
    {
        private string fulltextIndexStatistic;
        /// <summary>
        /// Only the view model sets this, from the controller, at construction when indexing is
        /// unfinished and again at the start of every load.
        /// </summary>
        public string FulltextIndexStatistic
        {
            get => fulltextIndexStatistic;
            private set
            {
                // Ordinal comparison, so only an exact text change raises a notification.
                if (String.Equals(fulltextIndexStatistic, value, StringComparison.Ordinal))
                    return;

                var oldValue = FulltextIndexStatistic;
                fulltextIndexStatistic = value;
                var newValue = FulltextIndexStatistic;

                OnPropertyChanged(nameof(FulltextIndexStatistic), oldValue, newValue);
            }
        }

        private string suchbegriffe;
        /// <summary>
        /// Raw search text bound to the input; it is parsed into terms only when a load runs.
        /// </summary>
        public string Suchbegriffe
        {
            get => suchbegriffe;
            set
            {
                if (String.Equals(suchbegriffe, value, StringComparison.Ordinal))
                    return;

                var oldValue = Suchbegriffe;
                suchbegriffe = value;
                var newValue = Suchbegriffe;

                OnPropertyChanged(nameof(Suchbegriffe), oldValue, newValue);
            }
        }

        private bool resultsExceededLimit;
        /// <summary>
        /// Copied from the controller after each load; it is not computed here.
        /// </summary>
        public bool ResultsExceededLimit
        {
            get => resultsExceededLimit;
            private set
            {
                if (resultsExceededLimit == value)
                    return;

                var oldValue = ResultsExceededLimit;
                resultsExceededLimit = value;
                var newValue = ResultsExceededLimit;

                OnPropertyChanged(nameof(ResultsExceededLimit), oldValue, newValue);
            }
        }

        private bool filterFirmaAktiv;
        /// <summary>
        /// The getter returns the stored wish AND CanChangeFilterFirma. For example, with the wish
        /// true and CanChange false it reads false, and it becomes true once CanChange is set.
        /// </summary>
        public bool FilterFirmaAktiv
        {
            get => filterFirmaAktiv && CanChangeFilterFirma;
            set
            {
                // Compares against the stored field, not the effective value, so setting true
                // while CanChange is false still stores the wish but notifies with an unchanged
                // value.
                if (filterFirmaAktiv == value)
                    return;

                var oldValue = FilterFirmaAktiv;
                var oldChangePropertyValue = CanChangeFilterFirma;
                filterFirmaAktiv = value;
                var newChangePropertyValue = CanChangeFilterFirma;

                // The CanChange notification is raised with values captured around the field
                // write, before the filter's own notification.
                OnPropertyChanged(nameof(CanChangeFilterFirma), oldChangePropertyValue, newChangePropertyValue);

                var newValue = FilterFirmaAktiv;

                OnPropertyChanged(nameof(FilterFirmaAktiv), oldValue, newValue);
            }
        }

        private bool filterAuftragslisteAktiv;
        public bool FilterAuftragslisteAktiv
        {
            // Same pattern as FilterFirmaAktiv: the stored wish ANDed with
            // CanChangeFilterAuftragsliste.
            get => filterAuftragslisteAktiv && CanChangeFilterAuftragsliste;
            set
            {
                if (filterAuftragslisteAktiv == value)
                    return;

                var oldValue = FilterAuftragslisteAktiv;
                var oldChangePropertyValue = CanChangeFilterAuftragsliste;
                filterAuftragslisteAktiv = value;
                var newChangePropertyValue = CanChangeFilterAuftragsliste;

                OnPropertyChanged(nameof(CanChangeFilterAuftragsliste), oldChangePropertyValue, newChangePropertyValue);

                var newValue = FilterAuftragslisteAktiv;

                OnPropertyChanged(nameof(FilterAuftragslisteAktiv), oldValue, newValue);
            }
        }

        private bool filterAdresslisteAktiv;
        public bool FilterAdresslisteAktiv
        {
            // Same pattern: the stored wish ANDed with CanChangeFilterAdressliste.
            get => filterAdresslisteAktiv && CanChangeFilterAdressliste;
            set
            {
                if (filterAdresslisteAktiv == value)
                    return;

                var oldValue = FilterAdresslisteAktiv;
                var oldChangePropertyValue = CanChangeFilterAdressliste;
                filterAdresslisteAktiv = value;
                var newChangePropertyValue = CanChangeFilterAdressliste;

                OnPropertyChanged(nameof(CanChangeFilterAdressliste), oldChangePropertyValue, newChangePropertyValue);

                var newValue = FilterAdresslisteAktiv;

                OnPropertyChanged(nameof(FilterAdresslisteAktiv), oldValue, newValue);
            }
        }


        private bool filterArchiviertAktiv;
        /// <summary>
        /// Unlike the other three filters, this one has no CanChange gate; the getter returns the
        /// stored value directly.
        /// </summary>
        public bool FilterArchiviertAktiv
        {
            get => filterArchiviertAktiv;
            set
            {
                if (filterArchiviertAktiv == value)
                    return;

                var oldValue = FilterArchiviertAktiv;
                filterArchiviertAktiv = value;
                var newValue = FilterArchiviertAktiv;

                OnPropertyChanged(nameof(FilterArchiviertAktiv), oldValue, newValue);
            }
        }

        private bool canChangeFilterFirma;
        /// <summary>
        /// Flipping this can change the effective FilterFirmaAktiv, so that value is captured
        /// before and after the write and notified before this property's own change.
        /// </summary>
        public bool CanChangeFilterFirma
        {
            get => canChangeFilterFirma;
            set
            {
                if (canChangeFilterFirma == value)
                    return;

                var oldValue = CanChangeFilterFirma;
                var oldFilterValue = FilterFirmaAktiv;
                canChangeFilterFirma = value;
                var newFilterValue = FilterFirmaAktiv;

                OnPropertyChanged(nameof(FilterFirmaAktiv), oldFilterValue, newFilterValue);

                var newValue = CanChangeFilterFirma;
                OnPropertyChanged(nameof(CanChangeFilterFirma), oldValue, newValue);
            }
        }

        private bool canChangeFilterAuftragsliste;
        /// <summary>
        /// Same pattern as CanChangeFilterFirma, for the Auftragsliste filter.
        /// </summary>
        public bool CanChangeFilterAuftragsliste
        {
            get => canChangeFilterAuftragsliste;
            set
            {
                if (canChangeFilterAuftragsliste == value)
                    return;

                var oldValue = CanChangeFilterAuftragsliste;
                var oldFilterValue = FilterAuftragslisteAktiv;
                canChangeFilterAuftragsliste = value;
                var newFilterValue = FilterAuftragslisteAktiv;

                OnPropertyChanged(nameof(FilterAuftragslisteAktiv), oldFilterValue, newFilterValue);

                var newValue = CanChangeFilterAuftragsliste;
                OnPropertyChanged(nameof(CanChangeFilterAuftragsliste), oldValue, newValue);
            }
        }

        private bool canChangeFilterAdressliste;
        /// <summary>
        /// Same pattern as CanChangeFilterFirma, for the Adressliste filter.
        /// </summary>
        public bool CanChangeFilterAdressliste
        {
            get => canChangeFilterAdressliste;
            set
            {
                if (canChangeFilterAdressliste == value)
                    return;

                var oldValue = CanChangeFilterAdressliste;
                var oldFilterValue = FilterAdresslisteAktiv;
                canChangeFilterAdressliste = value;
                var newFilterValue = FilterAdresslisteAktiv;

                OnPropertyChanged(nameof(FilterAdresslisteAktiv), oldFilterValue, newFilterValue);

                var newValue = CanChangeFilterAdressliste;
                OnPropertyChanged(nameof(CanChangeFilterAdressliste), oldValue, newValue);
            }
        }

        public DefaultCommand SucheMoreVorgängeCommand { get; }

        private readonly AuskunftController controller;
        public AuskunftViewModel(AuskunftController controller,
                                 IMergeService mergeService,
                                 Lazy<IUserCommunicator> userCommunicator,
                                 [KeyFilter(Zugriffsrechte.Auskunft)]IGBZugriffsrecht zugriffsrecht,
                                 IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.controller = controller;

            SucheMoreVorgängeCommand = new DefaultCommand(
                    o => OpenVorgangssuche()
                );

            // Runs before the load hook is attached, so setting these filters does not trigger
            // parameter pushing.
            RefreshDisplayForActiveFilter();

            // Each load copies the current search text and effective filters into the controller's
            // query parameters and resets the row cap before the load body runs.
            LoadCommand.Executing += (_, __) => SetLoadingParameters();

            // Without an existing full-text index of the correct version, the user only gets an
            // info message and the statistic is not fetched; CanLoad stays false in that state.
            if (!CanUseVolltextindex())
            {
                InfoAuskunftNichtAufrufbar();
                return;
            }

            // Only an unfinished indexing run is worth showing progress for at startup; Load
            // refreshes the statistic anyway.
            if (!IsVolltextIndizierungAbgeschlossen())
                SetFulltextIndexStatistic();
        }

        private void OpenVorgangssuche()
        {
            controller.OpenVorgangssuche();
        }


        private void SetFulltextIndexStatistic()
        {
            FulltextIndexStatistic = controller.GetFulltextIndexStatistic();
        }

        /// <summary>
        /// Order matters. The statistic is refreshed first, then rows are loaded, and only then is
        /// ResultsExceededLimit read, so it reflects the load that just ran.
        /// </summary>
        protected override void Load()
        {
            SetFulltextIndexStatistic();
            base.Load();
            SetResultsExceededLimit();
        }

        /// <summary>
        /// A load additionally needs a usable index and non-empty search text. Whitespace-only text
        /// passes this check but reaches the query as null terms.
        /// </summary>
        protected override bool CanLoad(object o)
        {
            return base.CanLoad(o)
                && CanUseVolltextindex()
                && !String.IsNullOrEmpty(Suchbegriffe);
        }

        /// <summary>
        /// Both conditions are queried from the database on each call, so each CanLoad evaluation
        /// triggers two repository calls.
        /// </summary>
        public bool CanUseVolltextindex()
        {
            return ExistsVolltextindizierung() && HasVolltextindexCorrectVersion();
        }

        private void InfoAuskunftNichtAufrufbar()
        {
            userCommunicator.Value.Info("Auskunft",
                $@"Ihre Datenbank ist noch nicht für die Nutzung der Auskunft eingerichtet,
bitte wenden Sie sich an Ihren Systemadministrator.
Weitere Informationen finden Sie in der Hilfe unter dem Abschnitt ""Auskunft"".");
        }
        private bool IsVolltextIndizierungAbgeschlossen()
        {
            return controller.IsVolltextIndizierungAbgeschlossen();
        }

        private bool ExistsVolltextindizierung()
        {
            return controller.ExistsVolltextindizierung();
        }

        private bool HasVolltextindexCorrectVersion()
        {
            return controller.HasVolltextindexCorrectVersion();
        }

        private void SetResultsExceededLimit()
        {
            ResultsExceededLimit = controller.ResultsExceededLimit;
        }

        /// <summary>
        /// The effective filter values are passed, so a filter whose CanChange flag is false
        /// arrives as false even if its stored wish is true.
        /// </summary>
        private void SetLoadingParameters()
        {
            controller.SetLoadingParameters(Suchbegriffe,
                FilterFirmaAktiv, FilterAuftragslisteAktiv,
                FilterAdresslisteAktiv,
                FilterArchiviertAktiv);

            controller.ResetTableLoadLimit();
        }


        /// <summary>
        /// Switches the three gated filters on. Their effective values stay false until the
        /// matching CanChange flags are set. The archive filter becomes true only if the controller
        /// reports one, because null maps to false.
        /// </summary>
        private void RefreshDisplayForActiveFilter()
        {
            FilterFirmaAktiv = true;
            FilterAuftragslisteAktiv = true;
            FilterAdresslisteAktiv = true;

            FilterArchiviertAktiv = controller.IsArchiviertFilterAktiv().GetValueOrDefault();
        }
    }
}
