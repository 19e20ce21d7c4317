/*
 * Exposes the Nachbearbeitungen grid to the UI. Its date range goes to NachbearbeitungenQuery and
 * its tolerances to NachbearbeitungenRepository, both reached through the controller's repository.
 * It keeps no copies of these values: each getter reads the underlying object, and each setter
 * writes it and raises a change event with old and new value. The constructor also builds the
 * Tagebuch command that the grid executor triggers.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.StatistikAufträge.Nachbearbeitungen
{
    public class NachbearbeitungenViewModel : GridViewModel
    {
        public NachbearbeitungenViewModel(
            NachbearbeitungenController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [Autofac.Features.AttributeFilters.KeyFilterAttribute(Zugriffsrechte.Nachbearbeitungen)] IGBZugriffsrecht zugriffsrecht,
            Func<string> getAuftragFilterText,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.getAuftragFilterText = getAuftragFilterText;
            // The command's CanExecute checks only for a non-null argument; row state and employee
            // are checked later in the controller.
            ExecuteTagebuchCommand = new DefaultCommand(controller.ExecuteTagebuch, o => o != null);

            // The setters called here go through Controller.Repository and its Query, so both must
            // already be in place while the view model is being constructed.
            InitProperties();
        }

        private readonly Func<string> getAuftragFilterText;
        private DefaultCommand executeTagebuchCommand;

        private NachbearbeitungenRepository NachbearbeitungenRepository => (NachbearbeitungenRepository)Controller.Repository;
        /// <summary>
        /// Both casts require a controller built with a NachbearbeitungenRepository whose query is
        /// a NachbearbeitungenQuery; any other pairing throws InvalidCastException on first access.
        /// </summary>
        private NachbearbeitungenQuery NachbearbeitungenQuery => (NachbearbeitungenQuery)NachbearbeitungenRepository.Query;

        public DefaultCommand ExecuteTagebuchCommand
        {
            get => executeTagebuchCommand;
            set
            {
                if (Equals(executeTagebuchCommand, value))
                    return;

                var oldValue = ExecuteTagebuchCommand;
                executeTagebuchCommand = value;
                var newValue = ExecuteTagebuchCommand;
                OnPropertyChanged(nameof(ExecuteTagebuchCommand), oldValue, newValue);
            }
        }

        private void InitProperties()
        {
            // Default range runs from the same day one month back to today, both at 00:00. With
            // the query's inclusive bounds, that covers entries up to the start of today.
            DatumVon = DateTime.Today.AddMonths(-1);
            DatumBis = DateTime.Today;

            // These equal the repository's field defaults, so on a fresh repository the setters
            // return early and raise no event.
            ToleranzStunden = 1;
            ToleranzKosten = 100;
        }

        public float ToleranzStunden
        {
            get => NachbearbeitungenRepository.ToleranzStunden;
            set
            {
                // The comparison reads the repository's current value, so a value already set
                // directly on the repository produces no event here.
                if (ToleranzStunden == value)
                    return;

                var oldValue = ToleranzStunden;
                NachbearbeitungenRepository.ToleranzStunden = value;
                var newValue = ToleranzStunden;
                OnPropertyChanged(nameof(ToleranzStunden), oldValue, newValue);
            }
        }

        public decimal ToleranzKosten
        {
            get => NachbearbeitungenRepository.ToleranzKosten;
            set
            {
                if (ToleranzKosten == value)
                    return;

                var oldValue = ToleranzKosten;
                NachbearbeitungenRepository.ToleranzKosten = value;
                var newValue = ToleranzKosten;
                OnPropertyChanged(nameof(ToleranzKosten), oldValue, newValue);
            }
        }

        public DateTime DatumVon
        {
            get => NachbearbeitungenQuery.DatumVon;
            set
            {
                if (DatumVon == value)
                    return;

                var oldValue = DatumVon;
                NachbearbeitungenQuery.DatumVon = value;
                var newValue = DatumVon;
                OnPropertyChanged(nameof(DatumVon), oldValue, newValue);
            }
        }

        public DateTime DatumBis
        {
            get => NachbearbeitungenQuery.DatumBis;
            set
            {
                if (DatumBis == value)
                    return;

                var oldValue = DatumBis;
                NachbearbeitungenQuery.DatumBis = value;
                var newValue = DatumBis;
                OnPropertyChanged(nameof(DatumBis), oldValue, newValue);
            }
        }

        /// <summary>
        /// Counts distinct Auftrag numbers among the rows left after tolerance filtering. The count
        /// is recomputed on each read and raises no change event of its own.
        /// </summary>
        public int CountAufträge => NachbearbeitungenRepository.DataTable.AsEnumerable().Select(r => new {
            AuftragID = r.Field<string>("Auftrag")
        }).Distinct().Count();

        /// <summary>
        /// Calls the injected callback on every request, so the text reflects the callback's state
        /// at call time.
        /// </summary>
        public string GetAuftragFilterText()
        {
            return getAuftragFilterText();
        }
    }
}
