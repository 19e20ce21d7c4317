/*
 * Item controller for task groups that adds nothing to the generic base beyond fixing its item
 * types.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.KanbanBoard;

namespace VELVORA.GEObüro.Aufgaben
{
    public class AufgabenGruppenController : ItemController<AufgabenGruppeItem, IAufgabenGruppeItem, int>
    {
        public AufgabenGruppenController(IItemRepository<IAufgabenGruppeItem> repository) : base(repository, -1, (IAufgabenGruppeItem)null)
        {

        }
    }
}
