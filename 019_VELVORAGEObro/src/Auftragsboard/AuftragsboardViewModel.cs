/*
 * Runs a board view that can show optional grouping columns. Controller actions are wired into
 * commands that take a board item. Choosing a view id writes it into both queries and reloads. A
 * new search filter goes to the group controller and also triggers a reload. Each load first
 * clears the groups and refills them only when grouping is on and empty columns are shown, then
 * runs the base load.
 */
using VELVORA.Core.Collections;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Collections;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Core;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Aufträge.Dal;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.ViewModels;
using LazyUserCommunicator = System.Lazy<VELVORA.Core.Contracts.IUserCommunicator>;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.GEObüro.Auftragsboard
{
    /// <summary>
    /// Grid view model whose state changes feed the board and group queries. Most of those changes
    /// end in Load.
    /// </summary>
    public class AuftragsboardViewModel
                     : GridViewModel
    {
        /// <summary>
        /// Receives the selected view id in SetGruppenAnsicht.
        /// </summary>
        private readonly VorgangsartGruppenQuery queryGruppe;
        /// <summary>
        /// Receives the selected view id in SetBoardAnsicht.
        /// </summary>
        private readonly AuftragsboardQuery queryBoard;
        /// <summary>
        /// Loads the group list that Gruppen exposes and forwards the search filter to its own
        /// query.
        /// </summary>
        private readonly VorgangsartGruppenController vorgangsartGruppenController;

        /// <summary>
        /// Null until groups are loaded, and reset to null at the start of every Load.
        /// </summary>
        private System.ComponentModel.BindingList<IAufgabenGruppeItem> gruppen;
        private DefaultCommand<IAuftragsboardItem> openVorgangCommand;
        private DefaultCommand<IAuftragsboardItem> closeVorgangCommand;
        private DefaultCommand<IAuftragsboardItem> startVorgangCommand;
        private DefaultCommand<IAuftragsboardItem> openAuftragCommand;
        private VELVORA.GEObüro.Windows.Forms.Controls.SuchAbfrage suchAbfrageFilter;
        private bool isVorgangsartenAktiv;
        private object selectedVorgangsartAnsichtId;

        public AuftragsboardViewModel(AuftragsboardController controller,
                               VorgangsartGruppenQuery queryGruppe,
                               AuftragsboardQuery queryBoard,
                               VorgangsartGruppenController vorgangsartGruppenController,
                               LazyUserCommunicator userCommunicator,
                               Contracts.IGBZugriffsrecht zugriffsrecht,
                               IWaitController waitController,
                               Contracts.Data.IFirmaSelection firma,
                               Contracts.IGEObüroEinstellungen einstellungen)
                 : base(controller, null, userCommunicator, zugriffsrecht, waitController, firma)
        {
            this.queryGruppe = queryGruppe;
            this.queryBoard = queryBoard;
            this.vorgangsartGruppenController = vorgangsartGruppenController;

            // Opening a Vorgang or an Auftrag has no can-execute check, while starting and closing
            // are guarded by the controller's Can predicates.
            OpenVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.OpenVorgang);
            OpenAuftragCommand = new DefaultCommand<IAuftragsboardItem>(controller.OpenAuftrag);
            StartVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.StartVorgang, controller.CanStartVorgang);
            CloseVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.CloseVorgang, controller.CanCloseVorgang);
            // Inverted from the setting and fixed for the object's lifetime, since the property
            // has no setter. When false, no groups are ever loaded.
            ShowEmptyColumns = !einstellungen.AuftragsübersichtOhneLeereSpalten;
        }

        public bool ShowEmptyColumns { get; }

        public System.ComponentModel.BindingList<IAufgabenGruppeItem> Gruppen
        {
            get { return gruppen; }
            private set
            {
                // Skipping an unchanged reference avoids a redundant change notification. The same
                // pattern is used in the command setters below.
                if (Equals(gruppen, value)) { return; }
                gruppen = value;
                OnPropertyChanged(() => Gruppen);
            }
        }

        public DefaultCommand<IAuftragsboardItem> OpenVorgangCommand
        {
            get { return openVorgangCommand; }
            private set
            {
                if (Equals(openVorgangCommand, value)) { return; }
                openVorgangCommand = value;
                OnPropertyChanged(() => OpenVorgangCommand);
            }
        }

        public DefaultCommand<IAuftragsboardItem> CloseVorgangCommand
        {
            get { return closeVorgangCommand; }
            private set
            {
                if (Equals(closeVorgangCommand, value)) { return; }
                closeVorgangCommand = value;
                OnPropertyChanged(() => CloseVorgangCommand);
            }
        }

        public DefaultCommand<IAuftragsboardItem> StartVorgangCommand
        {
            get { return startVorgangCommand; }
            private set
            {
                if (Equals(startVorgangCommand, value)) { return; }
                startVorgangCommand = value;
                OnPropertyChanged(() => StartVorgangCommand);
            }
        }

        public DefaultCommand<IAuftragsboardItem> OpenAuftragCommand
        {
            get { return openAuftragCommand; }
            private set
            {
                if (Equals(openAuftragCommand, value)) { return; }
                openAuftragCommand = value;
                OnPropertyChanged(() => OpenAuftragCommand);
            }
        }

        public bool IsVorgangsartenAktiv
        {
            get { return isVorgangsartenAktiv; }
            set
            {
                // The change handler runs before the notification, so listeners already see
                // Gruppen loaded when the flag turns on.
                if (isVorgangsartenAktiv == value) { return; }
                isVorgangsartenAktiv = value;
                OnIsVorgangsartenAktivChanged();
                OnPropertyChanged(() => IsVorgangsartenAktiv);
            }
        }

        /// <summary>
        /// Loads the groups lazily, only on switching on while none are loaded. Switching off
        /// leaves any existing list in place until the next Load clears it.
        /// </summary>
        void OnIsVorgangsartenAktivChanged()
        {
            if (IsVorgangsartenAktiv && Gruppen == null)
            {
                AktualisiereVorgangsartenGruppen();
            }
        }

        public object SelectedVorgangsartAnsichtId
        {
            get { return selectedVorgangsartAnsichtId; }
            set
            {
                if (Equals(selectedVorgangsartAnsichtId, value)) { return; }
                selectedVorgangsartAnsichtId = value;
                OnSelectedVorgangsartAnsichtIdChanged();
                OnPropertyChanged(() => SelectedVorgangsartAnsichtId);
            }
        }

        /// <summary>
        /// Both queries must hold the new id before Load runs, otherwise the reload would still use
        /// the previous view.
        /// </summary>
        void OnSelectedVorgangsartAnsichtIdChanged()
        {
            SetBoardAnsicht();
            SetGruppenAnsicht();
            Load();
        }

        public object SuchAbfrageFilter
        {
            get { return suchAbfrageFilter; }
            set
            {
                // The comparison uses the stored value. A value that is not a SuchAbfrage is
                // stored as null and still triggers a reload.
                if (Equals(SuchAbfrageFilter, value)) { return; }
                suchAbfrageFilter = value as VELVORA.GEObüro.Windows.Forms.Controls.SuchAbfrage;
                OnSuchAbfrageFilterChanged();
                OnPropertyChanged(() => SuchAbfrageFilter);
            }
        }
        void OnSuchAbfrageFilterChanged()
        {
            // The filter goes to the group controller's query before the reload, so the groups are
            // rebuilt with it.
            vorgangsartGruppenController.SetSuchAbfrageFilter(SuchAbfrageFilter as VELVORA.GEObüro.Windows.Forms.Controls.SuchAbfrage);
            Load();
        }

        protected override void Load()
        {
            // Clearing first means that when grouping is off or empty columns are hidden, the
            // board ends up with no groups rather than stale ones.
            ResetGruppen();
            AktualisiereVorgangsartenGruppen();
            // The base load runs after the groups are set. Any binding that reacts to the base
            // load therefore already sees the current Gruppen.
            base.Load();
        }

        private void SetBoardAnsicht()
        {
            SetAnsicht(queryBoard);
        }

        private void SetGruppenAnsicht()
        {
            SetAnsicht(queryGruppe);
        }

        /// <summary>
        /// Both queries are handled through IIdSupporting, so the same id object is written to
        /// each; a null id is passed on unchanged.
        /// </summary>
        private void SetAnsicht(IIdSupporting idQuery)
        {
            idQuery.Id = SelectedVorgangsartAnsichtId;
        }

        private void AktualisiereVorgangsartenGruppen()
        {
            if (!IsVorgangsartenAktiv) { return; }
            // Both guards must pass. For example, with grouping on but ShowEmptyColumns false, the
            // method returns early and Gruppen stays null after Load.
            if (!ShowEmptyColumns) { return; }
            vorgangsartGruppenController.Load();
            // Takes the controller's Items list itself as Gruppen, after the controller's Load has
            // filled it.
            Gruppen = vorgangsartGruppenController.Items;
        }

        private void ResetGruppen()
        {
            Gruppen = null;
        }
    }

    /// <summary>
    /// Item controller for the group items, keyed by int. It also holds the board query that
    /// receives the search filter.
    /// </summary>
    public class VorgangsartGruppenController : VELVORA.Core.BL.ItemController<VELVORA.GEObüro.Aufgaben.Dal.AufgabenGruppeItem, VELVORA.GEObüro.KanbanBoard.IAufgabenGruppeItem, int>
    {
        private readonly AuftragsboardQuery auftragsboardQuery;

        public VorgangsartGruppenController(VELVORA.Core.Contracts.Data.IItemRepository<VELVORA.GEObüro.KanbanBoard.IAufgabenGruppeItem> repository, VELVORA.Core.Contracts.IExecutor executor, AuftragsboardQuery auftragsboardQuery)
                     : base(repository, -1, (VELVORA.GEObüro.KanbanBoard.IAufgabenGruppeItem)null)
        {
            this.auftragsboardQuery = auftragsboardQuery;
        }

        public void SetSuchAbfrageFilter(VELVORA.GEObüro.Windows.Forms.Controls.SuchAbfrage suchAbfrageFilter)
        {
            // Only forwards the filter; the groups are picked up on the next Load call.
            auftragsboardQuery.SetSuchAbfrageFilter(suchAbfrageFilter);
        }
    }
}
