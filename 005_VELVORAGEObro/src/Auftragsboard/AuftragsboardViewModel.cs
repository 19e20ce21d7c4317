/*
 * Backs the order board view: it exposes commands that forward to AuftragsboardController and
 * manages the column groups supplied by VorgangsartGruppenController. Every reload first drops the
 * groups and refills them only when process types are active and empty columns are to be shown, so
 * Gruppen stays null otherwise. Picking a view id writes it into both the board query and the
 * group query before reloading. A new search filter is passed on through the group controller
 * before reloading.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Auftragsboard
{
	public class AuftragsboardViewModel : GridViewModel
	{
		private readonly VorgangsartGruppenQuery queryGruppe;
		private readonly AuftragsboardQuery queryBoard;
		private readonly VorgangsartGruppenController vorgangsartGruppenController;

		public AuftragsboardViewModel(AuftragsboardController controller, 
			VorgangsartGruppenQuery queryGruppe, 
			AuftragsboardQuery queryBoard, 
			VorgangsartGruppenController vorgangsartGruppenController,
			Lazy<IUserCommunicator> userCommunicator,
			IGBZugriffsrecht zugriffsrecht,
			IWaitController waitController,
			IFirmaSelection firma,
			IGEObüroEinstellungen einstellungen)
			: base(controller, null, userCommunicator, zugriffsrecht, waitController, firma)
		{
			this.queryGruppe = queryGruppe;
			this.queryBoard = queryBoard;
			this.vorgangsartGruppenController = vorgangsartGruppenController;

			OpenVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.OpenVorgang);
			OpenAuftragCommand = new DefaultCommand<IAuftragsboardItem>(controller.OpenAuftrag);
			StartVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.StartVorgang, controller.CanStartVorgang);
			CloseVorgangCommand = new DefaultCommand<IAuftragsboardItem>(controller.CloseVorgang, controller.CanCloseVorgang);
			// The bool argument tells whether the wizard was opened automatically, which changes
			// both the permission check and the reload afterwards.
			StartAssistentCommand = new DefaultCommand<bool>(o => OnStartAssistent(controller, o), o => CanStartAssistent(controller, o));
			// Fixed at construction from the settings, so a later change of the setting does not
			// affect this instance.
			ShowEmptyColumns = !einstellungen.AuftragsübersichtOhneLeereSpalten;
		}

		private bool CanStartAssistent(AuftragsboardController controller, bool isAutoOpened)
		{
			var ret = controller.CanStartAssistent(isAutoOpened);
			// Only a refused manual start informs the user; a refused automatic start fails
			// silently.
			if (!isAutoOpened && !ret)
			{
				userCommunicator.Value.Info("Rechte erforderlich", "Der Assistent zur Auftragsübersicht kann nicht gestartet werden, weil Sie kein Recht haben, Vorgangsarten zu speichern.");
			}
			return ret;
		}

		private void OnStartAssistent(AuftragsboardController controller, bool isAutoOpen)
		{
			controller.StartAssistent();
			// Only a manual run reloads the board afterwards.
			if (!isAutoOpen)
			{
				Load();
			}
		}

		private BindingList<IAufgabenGruppeItem> gruppen;
		public BindingList<IAufgabenGruppeItem> Gruppen
		{
			get => gruppen;
			private set => SetValue(nameof(Gruppen), ref gruppen, value);
		}

		private DefaultCommand<IAuftragsboardItem> openVorgangCommand;
		public DefaultCommand<IAuftragsboardItem> OpenVorgangCommand
		{
			get => openVorgangCommand;
			private set => SetValue(nameof(OpenVorgangCommand), ref openVorgangCommand, value);
		}

		private DefaultCommand<IAuftragsboardItem> closeVorgangCommand;
		public DefaultCommand<IAuftragsboardItem> CloseVorgangCommand
		{
			get => closeVorgangCommand;
			private set => SetValue(nameof(CloseVorgangCommand), ref closeVorgangCommand, value);
		}

		private DefaultCommand<IAuftragsboardItem> startVorgangCommand;
		public DefaultCommand<IAuftragsboardItem> StartVorgangCommand
		{
			get => startVorgangCommand;
			private set => SetValue(nameof(StartVorgangCommand), ref startVorgangCommand, value);
		}

		private DefaultCommand<IAuftragsboardItem> openAuftragCommand;
		public DefaultCommand<IAuftragsboardItem> OpenAuftragCommand
		{
			get => openAuftragCommand;
			private set => SetValue(nameof(OpenAuftragCommand), ref openAuftragCommand, value);
		}

		private DefaultCommand<bool> startAssistentCommand;
		public DefaultCommand<bool> StartAssistentCommand
		{
			get => startAssistentCommand;
			set => SetValue(nameof(StartAssistentCommand), ref startAssistentCommand, value);
		}

		public bool ShowEmptyColumns { get; }
		
		private bool isVorgangsartenAktiv;
		public bool IsVorgangsartenAktiv
		{
			get => isVorgangsartenAktiv;
			set => SetValue(nameof(IsVorgangsartenAktiv), ref isVorgangsartenAktiv, value, OnIsVorgangsartenAktivChanged);
		}

		private void OnIsVorgangsartenAktivChanged()
		{
			// Groups are loaded only when the flag is switched on and none are loaded yet, which
			// avoids a second load.
			if(IsVorgangsartenAktiv && this.Gruppen == null)
			{
				AktualisiereVorgangsartenGruppen();
			}
		}

		private object selectedVorgangsartAnsichtId;
		public object SelectedVorgangsartAnsichtId
		{
			get => selectedVorgangsartAnsichtId;
			set => SetValue(nameof(SelectedVorgangsartAnsichtId), ref selectedVorgangsartAnsichtId, value, OnSelectedVorgangsartAnsichtIdChanged);
		}

		private void OnSelectedVorgangsartAnsichtIdChanged()
		{
			// Both queries get the new id before Load runs, so the board and its groups are
			// fetched for the same view.
			SetBoardAnsicht();
			SetGruppenAnsicht();
			Load();
		}
		
		private SuchAbfrage suchAbfrageFilter;
		public object SuchAbfrageFilter
		{
			get => suchAbfrageFilter;
			// Any value that is not a SuchAbfrage is stored as null, which clears the filter.
			set => SetValue(nameof(SuchAbfrageFilter), ref suchAbfrageFilter, value as SuchAbfrage, OnSuchAbfrageFilterChanged);
		}

		private void OnSuchAbfrageFilterChanged()
		{
			// The filter goes to the board query through the group controller before the reload.
			vorgangsartGruppenController.SetSuchAbfrageFilter(SuchAbfrageFilter as SuchAbfrage);
			Load();
		}

		protected override void Load()
		{
			// Groups are reset first, so no stale groups remain when
			// AktualisiereVorgangsartenGruppen returns early.
			ResetGruppen();
			AktualisiereVorgangsartenGruppen();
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

		private void SetAnsicht(IIdSupporting idQuery)
		{
			idQuery.Id = SelectedVorgangsartAnsichtId;
		}

		private void AktualisiereVorgangsartenGruppen()
		{
			// Groups are loaded only when process types are active and empty columns are shown;
			// otherwise Gruppen keeps its value, which after Load is null.
			if (!IsVorgangsartenAktiv)
			{
				return;
			}

			if (!ShowEmptyColumns)
			{
				return;
			}

			vorgangsartGruppenController.Load();
			this.Gruppen = vorgangsartGruppenController.Items;
		}

		private void ResetGruppen()
		{
			this.Gruppen = null;
		}
	}
}
