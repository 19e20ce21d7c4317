/*
 * Exposes the date range of the diary difference grid as bindable properties that read and write
 * straight through to the query held by the controller's repository, so whatever reads that query
 * sees the new range. Each setter ignores an unchanged value and otherwise raises a change notice
 * carrying the old and new value.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Tagebuchdifferenz
{
    /// <summary>
    /// The diary differences of a date range. The range lives on the query of the controller's
    /// repository, which must be a DataTableRepository holding a TagebuchdifferenzQuery.
    /// </summary>
    public class TagebuchdifferenzViewModel : GridViewModel
    {
        public TagebuchdifferenzViewModel(
            [KeyFilter(ViewTypes.Tagebuchdifferenz)] IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Tagebuchdifferenz)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
        }

        /// <summary>
        /// The casts throw InvalidCastException if the repository or its query is of another type;
        /// the query is fetched anew on every access.
        /// </summary>
        private TagebuchdifferenzQuery Query => (TagebuchdifferenzQuery)((DataTableRepository)Controller.Repository).Query;

        public DateTime DatumVon
        {
            get => Query.DatumVon;
            set
            {
                if (DateTime.Equals(DatumVon, value))
                    return;
                // The old value is read before the write so the notice can carry both.
                var before = DatumVon;
                Query.DatumVon = value;
                OnPropertyChanged(nameof(DatumVon), before, DatumVon);
            }
        }

        public DateTime DatumBis
        {
            get => Query.DatumBis;
            set
            {
                if (DateTime.Equals(DatumBis, value))
                    return;
                var before = DatumBis;
                Query.DatumBis = value;
                OnPropertyChanged(nameof(DatumBis), before, DatumBis);
            }
        }
    }
}
