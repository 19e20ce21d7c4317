/*
 * Manages task items on top of the generic item controller. AddTask creates a task with default
 * values and puts it into both the repository's data table and the bound list. MakeTaskDone moves
 * a task into the done group by setting its group id to GruppeFertigId. DeleteAllTaskFromDoneGroup
 * clears those done tasks from the list. Opening a linked record and sharing are handed to the
 * injected executor and sharing service. Nothing here saves; saving is triggered by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Aufgaben
{
    public class AufgabenController : ItemController<AufgabeItem, IAufgabeItem, int>
    {
        private readonly IExecutor executor;
        /// <summary>
        /// Group id that marks a task as done; MakeTaskDone assigns it and
        /// DeleteAllTaskFromDoneGroup filters on it.
        /// </summary>
        private const int GruppeFertigId = 2;
        private readonly ITeilenService teilenService;
        private readonly IGEObüroParameter geobüroParameter;

        public AufgabenController(IItemRepository<IAufgabeItem> repository, IExecutor executor, ITeilenService teilenService, IGEObüroParameter geobüroParameter) : base(repository, -1, (IAufgabeItem)null)
        {
            this.geobüroParameter = geobüroParameter;
            this.teilenService = teilenService;
            this.executor = executor;
            AllowCreatingNewRowAfterLoad = true;
        }

        public void AddTask(int groupId)
        {
            var item = CreateItemUnattached();
            InitNewAufgabe(item, groupId);
            // The row goes into the repository's data table before the item is appended to the
            // bound list, so both hold the new task.
            AddAufgabeToDataTable(item);
            ((IList<IAufgabeItem>)DataSource).Add(item);
        }

        private void AddAufgabeToDataTable(IAufgabeItem item)
        {
            DataTableRepository.DataTable.Rows.Add(item.Row);
        }

        private void InitNewAufgabe(IAufgabeItem item, int groupId)
        {
            item.Name = "Neue Aufgabe";
            item.AufgabenGruppenId = groupId;
            // Local time, taken when the task is created rather than when it is saved.
            item.Erstellt_am = DateTime.Now;
            item.Erstellt_von = geobüroParameter.UserID;
        }

        public void OpenLink(IAufgabeItem item)
        {
            executor.Execute(item.TableName, item.TableId);
        }
        
        public void MakeTaskDone(IAufgabeItem item)
        {
            // Only the group id changes here; persisting it is left to the caller, e.g. the view
            // model's save-on-change step.
            item.AufgabenGruppenId = GruppeFertigId;
        }

        public void DeleteTask(IAufgabeItem item)
        {
            Delete(item);
        }

        public void Share(IAufgabeItem item)
        {
            teilenService.Teile("Aufgabe", "GBAufgabe", item.ID, null);
        }

        public void DeleteAllTaskFromDoneGroup()
        {
            // No list has been bound yet, so there is nothing to remove.
            if (DataSource == null)
            {
                return;
            }

            var dataSource = (IList<IAufgabeItem>) DataSource;
            // ToList collects the matches first so that removing from dataSource inside the loop
            // does not alter the sequence being enumerated. Cast<AufgabeItem> throws if any
            // element is another IAufgabeItem type. Items already deleted or detached are skipped.
            foreach (var item in dataSource.Cast<AufgabeItem>().Where(t=> t.AufgabenGruppenId == GruppeFertigId).Where(t =>t.IsDeleted() == false && t.IsDetached() == false).ToList())
            {
                dataSource.Remove(item);
            }
        }
    }
}
