/*
 * Adds a "Druckdokument(e)" section with start-print, stop-print, delete and end-edit commands to
 * a context menu. The commands come from the caller, and every entry's data source is the current
 * selection from selectedItems. The entries are added with empty text, because SetCaption writes
 * captions that depend on the selection. It runs once right away and again on each popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Extensions;

using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddDrucklisteMenuItems : BaseAddMenuItems
    {
        /// <summary>
        /// Called again for every caption update and every entry's data request, so each one
        /// reflects the selection at that moment.
        /// </summary>
        private readonly Func<IEnumerable<IDrucklisteItem>> selectedItems;
        private readonly DrucklisteItemManager drucklisteItemManager;

        public AddDrucklisteMenuItems(
            ICommand deleteCommand,
            ICommand endEditCommand,
            ICommand startDruckCommand,
            ICommand stopDruckCommand,
            Func<IEnumerable<IDrucklisteItem>> selectedItems,
            DrucklisteItemManager drucklisteItemManager)
        {
            this.selectedItems = selectedItems;
            this.drucklisteItemManager = drucklisteItemManager;
            this.DeleteCommand = deleteCommand;
            this.EndEditCommand = endEditCommand;
            this.StarteDruckCommand = startDruckCommand;
            this.StoppeDruckCommand = stopDruckCommand;
        }

        public ICommand StarteDruckCommand { get; }
        public ICommand StoppeDruckCommand { get; }

        public ICommand DeleteCommand { get; }
        public ICommand EndEditCommand { get; }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            _ = contextMenu.AddSeparator("Druckdokument(e)");
            // The empty caption is replaced by SetCaption below.
            var startDruckItem = contextMenu.AddCommand(
                 string.Empty,
                 StartDruckDokument.Icon,
                 StarteDruckCommand,
                 o=>selectedItems());
            var stopDruckItem = contextMenu.AddCommand(
                string.Empty,
                StopDruckDokument.Icon,
                StoppeDruckCommand,
                o => selectedItems());
            var löschenItem = contextMenu.AddCommand(
                 string.Empty,
                 DruckDokumentLöschen.Icon,
                 DeleteCommand,
                 o => selectedItems());
            var endMonitorItem = contextMenu.AddCommand(
                string.Empty,
                DokumentBearbeitungBeenden.Icon,
                EndEditCommand,
                o => selectedItems());
            // Sets the captions once so the entries have text before the first popup.
            SetCaption(löschenItem, endMonitorItem, startDruckItem, stopDruckItem);
            // Re-evaluates the captions on each popup, since the selection can change between
            // openings.
            contextMenu.Popup += (_, __) => SetCaption(löschenItem, endMonitorItem, startDruckItem, stopDruckItem);
            return [DeleteCommand, EndEditCommand, StarteDruckCommand, StoppeDruckCommand];
        }

        /// <summary>
        /// Reads the selection once, then builds the start and stop captions from per-item
        /// predicate counts and the delete and end-edit captions from the item count plus the
        /// manager's document counter. The sequence is enumerated several times, so a lazily
        /// computed one is recomputed each time.
        /// </summary>
        private void SetCaption(
            ContextMenuItem löschenItem, 
            ContextMenuItem endMonitorItem, 
            ContextMenuItem starteDruckItem, 
            ContextMenuItem stoppeDruckItem)
        {
            var items = selectedItems();
            SetStartText(starteDruckItem, items);
            SetStopText(stoppeDruckItem, items);
            int count = items.Count();
            var counter = drucklisteItemManager.GetDocumentCounter(items);
            SetLöschenText(löschenItem, count, counter);
            SetEndMonitortext(count, endMonitorItem, counter);
        }

        /// <summary>
        /// Only the first counter component is used here, the one SetLöschenText's tuple names
        /// alle.
        /// </summary>
        private void SetEndMonitortext(int anzahlItems, ContextMenuItem endMonitorItem, (int, int, int) counter)
        {
            endMonitorItem.Text = DokumentBearbeitungBeenden.GetText(anzahlItems, counter.Item1);
        }

        /// <summary>
        /// Uses the total item count plus the selected and notPrintAble parts of the counter. The
        /// alle part is not used.
        /// </summary>
        private void SetLöschenText(ContextMenuItem löschenItem, int anzahlItems, (int alle, int selected, int notPrintAble) counter)
        {
            löschenItem.Text = DruckDokumentLöschen.GetText(anzahlItems, counter.selected, counter.notPrintAble);
        }

        private static void SetStopText(ContextMenuItem stoppeDruckItem, IEnumerable<IDrucklisteItem> items)
        {
            // Counts only the items that DrucklisteController.IsDruckStopbar accepts. For example,
            // three selected items of which one can be stopped give a count of 1.
            int count = items.Count(DrucklisteController.IsDruckStopbar);
            stoppeDruckItem.Text = StopDruckDokument.GetText(count);
        }

        /// <summary>
        /// Same pattern as SetStopText with IsDruckStartbar, and it also returns the computed
        /// count.
        /// </summary>
        private static int SetStartText(ContextMenuItem starteDruckItem, IEnumerable<IDrucklisteItem> items)
        {
            int count = items.Count(DrucklisteController.IsDruckStartbar);
            starteDruckItem.Text = StartDruckDokument.GetText(count);
            return count;
        }
    }
}
