/*
 * Gives the task groups their own controller; loading and item handling come from the generic base
 * controller.
 */
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.BL;

namespace VELVORA.GEObüro.Aufgaben {

	public class AufgabenGruppenController : ItemController<AufgabenGruppeItem, IAufgabenGruppeItem, int> {
		public AufgabenGruppenController(IItemRepository<IAufgabenGruppeItem> repository) : base(repository) {
		}
	}
}
