/*
 * Loads the task groups that serve as board columns and passes a search filter on to the
 * AuftragsboardQuery it was given.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Auftragsboard
{
    public class VorgangsartGruppenController : ItemController<AufgabenGruppeItem, IAufgabenGruppeItem, int>
    {
        private readonly AuftragsboardQuery auftragsboardQuery;

        public VorgangsartGruppenController(IItemRepository<IAufgabenGruppeItem> repository, IExecutor executor,
			AuftragsboardQuery auftragsboardQuery)
            : base(repository)
        {
			this.auftragsboardQuery = auftragsboardQuery;
        }

		public void SetSuchAbfrageFilter(SuchAbfrage suchAbfrageFilter)
		{
			// Nothing is reloaded here; the view model calls Load after setting the filter.
			auftragsboardQuery.SetSuchAbfrageFilter(suchAbfrageFilter);
		}
    }
}
