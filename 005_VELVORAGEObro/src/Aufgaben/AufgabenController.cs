/*
 * Manages the task items on the board. New tasks get a default name, their group, the creation
 * time and the current user. Each new task's row goes into the backing data table and the item
 * into the bound list. Marking a task done only changes its group id, and links and sharing go to
 * the injected services. Single deletes go through the base controller, while clearing the done
 * group removes the matching items from the bound list.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts;
using System;
using VELVORA.Core.BL;

namespace VELVORA.GEObüro.Aufgaben {

	public class AufgabenController : ItemController<AufgabeItem, IAufgabeItem, int> {
		private readonly IExecutor executor;
		/// <summary>
		/// Group id that MakeTaskDone assigns and DeleteAllTaskFromDoneGroup filters on.
		/// </summary>
		private const int GruppeFertigId = 2;
		private readonly ITeilenService teilenService;
		private readonly IGEObüroParameter geobüroParameter;

		public AufgabenController(IItemRepository<IAufgabeItem> repository, IExecutor executor, ITeilenService teilenService, IGEObüroParameter geobüroParameter) : base(repository) {
			this.geobüroParameter = geobüroParameter;
			this.teilenService = teilenService;
			this.executor = executor;
            AllowCreatingNewRowAfterLoad = true;
		}

		public void AddTask(int groupId) {
			IAufgabeItem item = CreateItemUnattached();
			InitNewAufgabe(item, groupId);
			// The row is added to the data table before the item is added to the bound list.
			AddAufgabeToDataTable(item);
			((IList<IAufgabeItem>)DataSource).Add(item);
		}

		private void AddAufgabeToDataTable(IAufgabeItem item) {
			DataTableRepository.DataTable.Rows.Add(item.Row);
		}

		private void InitNewAufgabe(IAufgabeItem item, int groupId) {
			item.Name = "Neue Aufgabe";
			item.AufgabenGruppenId = groupId;
			item.Erstellt_am = DateTime.Now;
			item.Erstellt_von = geobüroParameter.UserID;
		}

		public void OpenLink(IAufgabeItem item) {
			executor.Execute(item.TableName, item.TableId);
		}

        public void MakeTaskDone(IAufgabeItem item) {
	        item.AufgabenGruppenId = GruppeFertigId;
        }

        public void DeleteTask(IAufgabeItem item) {
	        Delete(item);
        }

        public void Share(IAufgabeItem item) {
	        teilenService.Teile("Aufgabe", "GBAufgabe",item.ID);
        }

		public void DeleteAllTaskFromDoneGroup() {
			if (DataSource == null) {
				return;
			}
	        var list = (IList<IAufgabeItem>)DataSource;
			// ToList copies the matches first, so removing from the list inside the loop does not
			// change the sequence being enumerated; deleted or detached items are skipped.
			foreach (var item in list.Cast<AufgabeItem>().Where(t => t.AufgabenGruppenId == GruppeFertigId).Where(t => !t.IsDeleted() && !t.IsDetached()).ToList()) {
		        list.Remove(item);
			}
        }
	}
}
