/*
 * Holds no filter state of its own. Each filter property reads and writes straight through to the
 * LaufzeitenQuery behind the controller's repository, and raises a change notification with the
 * old and new value only when the value differs. SearchCommand clears the repository's table and
 * then runs the inherited LoadCommand.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Laufzeiten
{
    /// <summary>
    /// The turnaround times; the filter properties read and write the LaufzeitenQuery of the
    /// controller's repository, and Search loads with them.
    /// </summary>
    public class LaufzeitenViewModel : GridViewModel
    {
        /// <summary>
        /// KeyFilter makes Autofac inject the controller and the access right registered under the
        /// Laufzeiten keys rather than any other registration.
        /// </summary>
        public LaufzeitenViewModel(
            [KeyFilter(ViewTypes.Laufzeiten)] IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Laufzeiten)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            // The command's parameter is ignored.
            SearchCommand = new DefaultCommand(o => Search());
        }

        public DefaultCommand SearchCommand { get; }

        /// <summary>
        /// The cast is done on each access rather than cached, so it always reflects the
        /// controller's current repository.
        /// </summary>
        private DataTableRepository DataTableRepository => (DataTableRepository)Controller.Repository;

        /// <summary>
        /// Throws InvalidCastException unless the controller's repository is a DataTableRepository
        /// whose query is a LaufzeitenQuery.
        /// </summary>
        private LaufzeitenQuery LaufzeitenQuery => (LaufzeitenQuery)DataTableRepository.Query;

        public int? AuftragsartId
        {
            get => LaufzeitenQuery.AuftragsartId;
            set
            {
                // Equal values, including null against null, return early, so no change event
                // fires.
                if (AuftragsartId == value)
                {
                    return;
                }

                var oldValue = AuftragsartId;
                LaufzeitenQuery.AuftragsartId = value;
                // The new value is read back from the query after the write, so the event carries
                // what the query stores.
                OnPropertyChanged(nameof(AuftragsartId), oldValue, AuftragsartId);
            }
        }

        public int? VorgangsartId
        {
            get => LaufzeitenQuery.VorgangsartId;
            set
            {
                if (VorgangsartId == value)
                {
                    return;
                }

                var oldValue = VorgangsartId;
                LaufzeitenQuery.VorgangsartId = value;
                OnPropertyChanged(nameof(VorgangsartId), oldValue, VorgangsartId);
            }
        }

        public Gruppierungsart Gruppierungsart
        {
            get => LaufzeitenQuery.Gruppierungsart;
            set
            {
                if (Gruppierungsart == value)
                {
                    return;
                }

                var oldValue = Gruppierungsart;
                LaufzeitenQuery.Gruppierungsart = value;
                OnPropertyChanged(nameof(Gruppierungsart), oldValue, Gruppierungsart);
            }
        }

        private void Search()
        {
            // The rows of the previous filter are removed, so only the new result is shown.
            DataTableRepository.DataTable.Clear();
            LoadCommand.Execute(null);
        }
    }
}
