using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Zeiterfassung
{
    /// <summary>
    /// The clock entries of one month; Datum reads and writes the date of the controller's
    /// ZeiterfassungQuery, so the next load shows the month of the new date.
    /// </summary>
    public class ZeiterfassungViewModel : GridViewModel
    {
        public ZeiterfassungViewModel(
            [KeyFilter(ViewTypes.Zeiterfassung)] IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Zeiterfassung)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
        }

        /// <summary>
        /// Throws InvalidCastException unless the controller's repository is a DataTableRepository
        /// whose query is a ZeiterfassungQuery.
        /// </summary>
        private ZeiterfassungQuery ZeiterfassungQuery => (ZeiterfassungQuery)((DataTableRepository)Controller.Repository).Query;

        public DateTime Datum
        {
            get => ZeiterfassungQuery.Datum;
            set
            {
                if (Datum == value)
                {
                    return;
                }

                var oldValue = Datum;
                ZeiterfassungQuery.Datum = value;
                OnPropertyChanged(nameof(Datum), oldValue, Datum);
            }
        }
    }
}
