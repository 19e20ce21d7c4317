using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.StatistikAufträge.Gemarkungsstatistik
{
    /// <summary>
    /// The order statistics per land register district. The chosen district lives on the query of
    /// the controller's repository, which must be a DataTableRepository holding a
    /// GemarkungsstatistikQuery; a value that is no district id selects all districts.
    /// </summary>
    public class GemarkungsstatistikViewModel : GridViewModel
    {
        public GemarkungsstatistikViewModel(
            [KeyFilter(ViewTypes.Gemarkungsstatistik)] IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Gemarkungsstatistik)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
        }

        private GemarkungsstatistikQuery Query => (GemarkungsstatistikQuery)((DataTableRepository)Controller.Repository).Query;

        public object GemarkungId
        {
            get => Query.GemarkungId;
            set
            {
                var id = value is int gemarkungId ? gemarkungId : -1;
                if (Query.GemarkungId == id)
                    return;
                var before = GemarkungId;
                Query.GemarkungId = id;
                OnPropertyChanged(nameof(GemarkungId), before, GemarkungId);
            }
        }
    }
}
