/*
 * A grid view model for an address list filtered by an Auftrag and a Vorgangsart. Both filter ids
 * are held on the query object reached through the controller's repository, so setting them
 * changes what the next load asks for. The search command checks that both ids are positive before
 * running the inherited load command, and shows an error message otherwise. CanLoad applies the
 * same check, so loading is blocked until both ids are set.
 */
using System;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.VorgangAdressliste
{
    public class VorgangAdresslisteViewModel : GridViewModel
    {
        /// <summary>
        /// Recomputed on each access. The hard casts throw InvalidCastException if the controller's
        /// repository or its query has another type.
        /// </summary>
        private DataTableRepository DataTableRepository => (DataTableRepository)this.Controller.Repository;
        private VorgangAdresslisteQuery VorgangAdresslisteQuery => (VorgangAdresslisteQuery)this.DataTableRepository.Query;

        #region Constructor

        public VorgangAdresslisteViewModel(
            [KeyFilter(ViewTypes.VorgangAdressliste)] IDefaultController controller,
            IMergeService mergeService,
            Lazy<IUserCommunicator> userCommunicator,
            [KeyFilter(Zugriffsrechte.VorgangAdressliste)] IGBZugriffsrecht zugriffsrecht,
            IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, (IFirmaSelection)null)
        {
            this.SearchCommand = new DefaultCommand(o =>
            {
                this.Search(o);
            });
        }

        #endregion

        /// <summary>
        /// Example: AuftragId 5 with VorgangsartId 0 makes this false, whatever the base class
        /// allows.
        /// </summary>
        protected override bool CanLoad(object o) => base.CanLoad(o) && this.IsSelectionValid();

        private void Search(object o)
        {
            // An invalid selection produces a visible error message instead of a load.
            if (this.IsSelectionValid())
                Command.Execute(this.LoadCommand);
            else
                this.ShowInvalidSelectionError();
        }

        #region Public Properties

        public DefaultCommand SearchCommand
        {
            get => this.searchCommand;
            private set
            {
                // Skips both the assignment and the change notification when the same command is
                // set again.
                if (Equals(this.searchCommand, value))
                    return;

                var OldValue = this.SearchCommand;
                this.searchCommand = value;
                this.OnPropertyChanged(nameof(SearchCommand), OldValue, this.SearchCommand);
            }
        }

        private DefaultCommand searchCommand;

        /// <summary>
        /// Has no backing field: the value is read from and written to the query, so the load uses
        /// whatever is set here.
        /// </summary>
        public int AuftragId
        {
            get => this.VorgangAdresslisteQuery.AuftragId;
            set
            {
                if (this.AuftragId == value)
                    return;

                var OldValue = this.AuftragId;
                this.VorgangAdresslisteQuery.AuftragId = value;
                this.OnPropertyChanged(nameof(AuftragId), OldValue, this.AuftragId);
            }
        }

        public int VorgangsartId
        {
            get => this.VorgangAdresslisteQuery.VorgangsartId;
            set
            {
                if (this.VorgangsartId == value)
                    return;

                var OldValue = this.VorgangsartId;
                this.VorgangAdresslisteQuery.VorgangsartId = value;
                this.OnPropertyChanged(nameof(VorgangsartId), OldValue, this.VorgangsartId);
            }
        }

        #endregion


        private bool IsSelectionValid()
        {
            // Zero or negative ids fail this check, including an int's default of 0.
            return this.AuftragId > 0 && this.VorgangsartId > 0;
        }

        private void ShowInvalidSelectionError()
        {
            // Reading Value creates the lazily injected communicator on first use.
            this.userCommunicator.Value.Error("Adressliste zu Vorgängen", "Bitte Auftrag und Vorgangsart wählen!");
        }
    }
}
