/*
 * Exposes a filter of VorgangsartId, DatumVon and DatumBis whose properties read and write
 * straight through to the TerminplanQuery held by the controller's repository, so the next load
 * queries with them. SearchCommand empties the loaded table and runs the inherited LoadCommand.
 * IsRechnungsVorgang combines the chosen Vorgangsart with the injected switch that hides money
 * amounts.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Terminplan
{
    public class TerminplanViewModel : GridViewModel
    {
        /// <summary>
        /// Called on every IsRechnungsVorgang call, so a changed setting takes effect without
        /// building a new view model.
        /// </summary>
        private readonly Func<bool> getKeineGeldbeträge;

        public TerminplanViewModel([KeyFilter(ViewTypes.Terminplan)] IDefaultController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, [KeyFilter(Zugriffsrechte.Terminplan)] IGBZugriffsrecht zugriffsrecht, Func<bool> getKeineGeldbeträge, IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            this.getKeineGeldbeträge = getKeineGeldbeträge;

            SearchCommand = new DefaultCommand(o => Search(o));

            // Goes through the setter, so the query starts with today as its lower date bound and
            // PropertyChanged is raised.
            DatumVon = DateTime.Today;
        }

        /// <summary>
        /// Throws InvalidCastException if the controller's repository isn't a DataTableRepository;
        /// TerminplanQuery below casts its Query to TerminplanQuery the same way.
        /// </summary>
        private DataTableRepository DataTableRepository
        {
            get { return (DataTableRepository)Controller.Repository; }
        }

        private TerminplanQuery TerminplanQuery => (TerminplanQuery)DataTableRepository.Query;

        private void Search(object o)
        {
            // The table is emptied before LoadCommand runs, so the new load starts without rows
            // from the previous filter.
            DataTableRepository.DataTable.Clear();

            LoadCommand.Execute(null);
        }

        public int? VorgangsartId
        {
            get { return TerminplanQuery.VorgangsartId; }
            set
            {
                if (VorgangsartId == value)
                    return;

                // Old and new values are read back through the getter, so the event reports what
                // the query actually holds after the assignment.
                var oldValue = VorgangsartId;
                TerminplanQuery.VorgangsartId = value;
                var newValue = VorgangsartId;

                OnPropertyChanged(nameof(VorgangsartId), oldValue, newValue);
            }
        }

        public DateTime? DatumVon
        {
            get { return TerminplanQuery.DatumVon; }
            set
            {
                if (DatumVon == value)
                    return;

                var oldValue = DatumVon;
                TerminplanQuery.DatumVon = value;
                var newValue = DatumVon;

                OnPropertyChanged(nameof(DatumVon), oldValue, newValue);
            }
        }

        public DateTime? DatumBis
        {
            get { return TerminplanQuery.DatumBis; }
            set
            {
                if (DatumBis == value)
                    return;

                var oldValue = DatumBis;
                TerminplanQuery.DatumBis = value;
                var newValue = DatumBis;

                OnPropertyChanged(nameof(DatumBis), oldValue, newValue);
            }
        }

        public DefaultCommand SearchCommand
        {
            get { return _searchCommand; }
            private set
            {
                if (Equals(_searchCommand, value))
                    return;

                var oldValue = SearchCommand;
                _searchCommand = value;
                var newValue = SearchCommand;

                OnPropertyChanged(nameof(SearchCommand), oldValue, newValue);
            }
        }
        private DefaultCommand _searchCommand;

        public bool IsRechnungsVorgang()
        {
            if (getKeineGeldbeträge())
                return false;

            if (VorgangsartId == null)
                return false;

            // The range is inclusive and follows the enum's numeric order, so every Vorgangsart
            // value from Vorschussanforderung up to Rechnung counts.
            return VorgangsartId >= (int)Vorgangsart.Vorschussanforderung && VorgangsartId <= (int)Vorgangsart.Rechnung;
        }
    }
}
