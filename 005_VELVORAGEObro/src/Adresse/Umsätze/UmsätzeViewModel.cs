/*
 * View model for an address's turnover list that always works on a recursive selection. It reloads
 * whenever one of three display switches changes. Each setter stores the new value, runs the load
 * with the current Ids and only then raises its own change notification carrying the old and new
 * value. HasUnteradressen asks the lazily created repository about the first selected id.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Adresse.Umsätze.Dal;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using PropertyChanged;
using System;

namespace VELVORA.GEObüro.Adresse.Umsätze
{
    public class UmsätzeViewModel : MultiObjektViewModel, IUmsätzeViewModel
    {
        private readonly Lazy<UmsätzeRepository> umsätzeRepository;

        public UmsätzeViewModel(
            [KeyFilter(ViewTypes.Umsätze)] IDataRowItemController<int[]> controller, 
            Lazy<IUserCommunicator> userCommunicator, 
            [KeyFilter(Zugriffsrechte.Adresse_Umsätze)] IGBZugriffsrecht zugriffsrecht,
            Lazy<UmsätzeRepository> umsätzeRepository)
            : base(controller, userCommunicator, zugriffsrecht)
        {
            this.umsätzeRepository = umsätzeRepository;
            ForceSelectionMode = SelectionType.Recursive;
        }

        /// <summary>
        /// DoNotNotify leaves notification to the setter, so it is raised once, after the reload.
        /// </summary>
        [DoNotNotify]
        public bool ShowAuftraggeber
        {
            get => showAuftraggeber;
            set
            {
                // An equal value returns early, so no reload or notification happens.
                if (showAuftraggeber == value)
                    return;

                var before = ShowAuftraggeber;
                showAuftraggeber = value;
                OnReload();
                var after = ShowAuftraggeber;
                OnPropertyChanged(nameof(ShowAuftraggeber), before, after);
            }
        }

        [DoNotNotify]
        public bool ShowKostenträger
        {
            get => showKostenträger;
            set
            {
                if (showKostenträger == value)
                    return;

                var before = ShowKostenträger;
                showKostenträger = value;
                OnReload();
                var after = ShowKostenträger;
                OnPropertyChanged(nameof(ShowKostenträger), before, after);
            }
        }

        public bool ShowDetails
        {
            get => showDetails;
            set
            {
                if (showDetails == value)
                    return;

                var before = ShowDetails;
                showDetails = value;
                OnReload();
                var after = ShowDetails;
                OnPropertyChanged(nameof(ShowDetails), before, after);
            }
        }

        private bool showKostenträger;
        private bool showDetails;
        /// <summary>
        /// ShowAuftraggeber starts true, while the other two switches start false.
        /// </summary>
        private bool showAuftraggeber = true;

        private void OnReload()
        {
            // Reloads through the base LoadCommand using the current Ids, so the new switch value
            // applies to the same selection.
            Command.Execute(LoadCommand, Ids);
        }

        public bool HasUnteradressen()
        {
            // Only the first id is checked, and an empty Ids array throws here.
            return umsätzeRepository.Value.HasUnteradressen(Ids[0]);
        }
    }
}
