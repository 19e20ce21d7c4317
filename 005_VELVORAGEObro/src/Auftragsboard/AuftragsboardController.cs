/*
 * Drives the order board: it opens a process or its order through the executor, starts and closes
 * processes through the VorgangsManager, and launches the setup wizard. Items whose process was
 * started are kept in a list that is emptied on load. After a save, each listed item gets a task
 * through a TeilenController, and then the list is cleared again. Closing a process before saving
 * takes its item out of the list, so no task is created for it.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.WizardAuftragsübersicht.Services;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftragsboard
{
    public class AuftragsboardController : ItemController<AuftragsboardItem, IAuftragsboardItem, int>
	{
		private readonly IExecutor executor;
		private readonly VorgangsManager vorgangsManager;
		private readonly IDbConnector dbConnector;
		private readonly IGEObüroParameter parameter;
		private readonly IWizardFormService wizardFormService;

		/// <summary>
		/// Items started since the last load or save; AfterSave turns each of them into a task.
		/// </summary>
		private List<IAuftragsboardItem> items = new List<IAuftragsboardItem>();

        public AuftragsboardController(IItemRepository<IAuftragsboardItem> repository, 
			IExecutor executor,
			VorgangsManager vorgangsManager,
			IDbConnector dbConnector,
			IGEObüroParameter parameter,
			IWizardFormService wizardFormService)
            : base(repository)
        {
			this.wizardFormService = wizardFormService;
			this.parameter = parameter;
			this.dbConnector = dbConnector;
			this.vorgangsManager = vorgangsManager;
			this.executor = executor;
        }

		public void OpenVorgang(IAuftragsboardItem item)
		{
			this.executor.Execute(item.TableName, item.TableId);
		}

		public void OpenAuftrag(IAuftragsboardItem item)
		{
			this.executor.Execute("GBAuftrag", item.AuftragId);
		}

		public void StartVorgang(IAuftragsboardItem item)
		{
			vorgangsManager.StarteVorgang(item.Row);
            items.Add(item);
		}

		public bool CanStartVorgang(IAuftragsboardItem item)
		{
			// A process can start only when it has no date yet but has a planned value.
			return item.Datum == null && item.Geplant != null;
		}

		internal void CloseVorgang(IAuftragsboardItem item)
		{
			vorgangsManager.SchließeVorgang(item.Row);
            items.Remove(item);
        }

		internal bool CanCloseVorgang(IAuftragsboardItem item)
		{
			// Closing is refused for process types that IsRechnungsVorgangsart accepts with the
			// arguments true and false.
			return !Vorgangs.VorgangsController.IsRechnungsVorgangsart(item.VorgangsartId, true, false);
		}

		public void StartAssistent()
		{
			wizardFormService.Open();
		}

		public bool CanStartAssistent(bool isAutoOpen)
		{
			// Missing rights block the wizard in both modes. A manual start is otherwise always
			// allowed, while an automatic start happens only when no process types exist yet for
			// the order overview.
			if (!CanStartAssistentByZugriffsrecht())
			{
				return false;
			}
			if (!isAutoOpen)
			{
				return true;
			}
			return !vorgangsManager.ExistVorgangsartenForAuftragsübersicht();
		}

		private bool CanStartAssistentByZugriffsrecht()
		{
			var vorgangsartenZugriffsrecht = GEObüroMain.GetZugriffsRecht(Zugriffsrechte.Vorgangsart);
			var filterzugriffsrecht = GEObüroMain.getZugriffsRecht("GBFilter");
			return vorgangsartenZugriffsrecht.Aufrufen.Erlaubt
				&& vorgangsartenZugriffsrecht.Speichern.Erlaubt
				&& filterzugriffsrecht.Speichern.Erlaubt;
		}

		protected override void OnLoading()
		{
			base.OnLoading();
			ClearAddAufgabenList();
		}

		private void ClearAddAufgabenList()
		{
			items.Clear();
		}
		
		protected override void AfterSave()
		{
			var clipboard = new ClipboardAccess();
			var teilenController = new TeilenController("Vorgang", null, GEObüroMain.gbform.ProcessMessageManager, null, clipboard, dbConnector, parameter);
			foreach (var item in items)
			{
				try
				{
					// Any exception for one item is swallowed, so the loop goes on and the
					// remaining items still get their tasks.
					teilenController.AddAufgabe(1, item.Beschreibung, item.BearbeiterId.Value, item.ID, "Vorgang: " + item.Vorgangsart);
				}
				catch { }
			}
			// The list is cleared before base.AfterSave, so a later save does not create the same
			// tasks again.
			ClearAddAufgabenList();
			base.AfterSave();
		}
	}
}
