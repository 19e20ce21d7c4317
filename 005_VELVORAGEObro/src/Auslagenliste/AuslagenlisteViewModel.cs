/*
 * Exposes the filter fields of AuslagenlisteQuery as observable properties by reading and writing
 * the query object held by the repository. Loads during initialisation are deactivated, and saving
 * prints a document.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Auslagenliste
{
    public class AuslagenlisteViewModel : GridViewModel
    {
        /// <summary>
        /// Casts the controller's repository. This assumes the repository is a DataTableRepository
        /// whose Query is an AuslagenlisteQuery.
        /// </summary>
        private DataTableRepository DataTableRepository => (DataTableRepository)Controller.Repository;

        private AuslagenlisteQuery AuslagenlisteQuery => (AuslagenlisteQuery)DataTableRepository.Query;

        public AuslagenlisteViewModel(AuslagenlisteController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.Auslagenliste)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController)
        {
            SaveCommand.Executing += SaveCommand_Executing_ErzeugeDokument;
            LoadCommand.Executing += LoadCommand_Executing_DatenLadenAktivieren;
        }

        private void LoadCommand_Executing_DatenLadenAktivieren(object sender, CancelEventArgs e)
        {
            AktiviereDatenLaden();
        }

        private void AktiviereDatenLaden()
        {
            // Recomputed before every load. A load while IsInitialising is true leaves
            // ActiveFilter false, and the query then restricts itself to ID -1.
            AuslagenlisteQuery.ActiveFilter = !IsInitialising;
        }

        private void SaveCommand_Executing_ErzeugeDokument(object sender, CancelEventArgs e)
        {
            // Save runs the print command in place of a data write.
            Command.Execute(PrintCommand, false);
        }
        /// <summary>
        /// Only the save permission decides; there are no pending changes to check.
        /// </summary>
        protected override bool CanSave(object o)
        {
            return HasSpeichernRecht;
        }

        /// <summary>
        /// No backing field: the value lives in the query object, so the next load filters by it
        /// directly.
        /// </summary>
        public int? AdresseId
        {
            get => AuslagenlisteQuery.AdresseId;
            set
            {
                if (AdresseId == value)
                    return;

                var oldValue = AdresseId;

                AuslagenlisteQuery.AdresseId = value;

                var newValue = AdresseId;
                OnPropertyChanged(nameof(AdresseId), oldValue, newValue);
            }
        }

        public DateTime? DatumVon
        {
            get => AuslagenlisteQuery.DatumVon;
            set
            {
                if (DatumVon == value)
                    return;

                var oldValue = DatumVon;

                AuslagenlisteQuery.DatumVon = value;

                var newValue = DatumVon;
                OnPropertyChanged(nameof(DatumVon), oldValue, newValue);
            }
        }

        public DateTime? DatumBis
        {
            get => AuslagenlisteQuery.DatumBis;
            set
            {
                if (DatumBis == value)
                    return;

                var oldValue = DatumBis;

                AuslagenlisteQuery.DatumBis = value;

                var newValue = DatumBis;
                OnPropertyChanged(nameof(DatumBis), oldValue, newValue);
            }
        }
    }
}
