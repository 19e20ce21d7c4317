/*
 * Drives the print list. It starts and stops print jobs by passing their ids to the print
 * repository, moves items into the document archive (Dokumentablage) or deletes them, reopens
 * documents in the document monitor, and sets item statuses. MoveToAblage and Delete both go
 * through DrucklisteItemsToAblage, which narrows the selection, asks the user and then calls
 * TransferToAblageAndRemove. That method raises the Begin, Moving and End events, hands each item
 * to the document management and reloads the list through the base Load.
 */
using DevExpress.Data;
using DevExpress.Data.Selection;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.BL.Drucken {


    /// <summary>
    /// Controller für die Druckliste - bedient sich beim meisten im DokumentenManagement!
    /// </summary>
    public class DrucklisteController : DefaultController {
        /// <summary>
        /// Lazy, so the communicator is created only when the first message or question is shown.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IDokumentenManagement dokumentenManagement;
        /// <summary>
        /// Called with a document id to open that document in the monitor. It is used after a
        /// failed transfer and by EndDokumentMonitor.
        /// </summary>
        private readonly Action<int> editWithDokumentMonitor;
        private readonly DrucklisteItemManager drucklisteItemManager;
        private readonly IDruckRepository druckRepository;
        /// <summary>
        /// Only stored and exposed here; nothing in this class calls it.
        /// </summary>
        public Func<bool> CanDelete { get; }

        /// <summary>
        /// BeginMoveToAblage carries the number of items, MovingDokumentToAblage fires for each
        /// item before it is handled, and EndMoveToAblage always follows from a finally block.
        /// </summary>
        public event EventHandler<EventArgs<int>> BeginMoveToAblage;
        public event EventHandler<EventArgs<IDrucklisteItem>> MovingDokumentToAblage;
        public event EventHandler EndMoveToAblage;

        public DrucklisteController(IItemRepository<IDrucklisteItem> repository, Func<bool> canDelete, Lazy<IUserCommunicator> userCommunicator, IDokumentenManagement dokumentenManagement, Action<int> editWithDokumentMonitor, IDruckRepository druckRepository, DrucklisteItemManager drucklisteItemManager) : base(repository) {
            this.druckRepository = druckRepository;
            CanDelete = canDelete;
            this.userCommunicator = userCommunicator;
            this.dokumentenManagement = dokumentenManagement;
            this.editWithDokumentMonitor = editWithDokumentMonitor;
            this.drucklisteItemManager = drucklisteItemManager;
        }

        /// <summary>
        /// Überprüft, ob der Druck gestartet werden kann
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static bool IsDruckStartbar(IDrucklisteItem i) {
            // For an item in status Bereit, exactly one of IsDruckStartbar and IsDruckStopbar is
            // true, depending on whether a computer is set. For any other status, both are false.
            return i.Ausführender_Computer == null && i.Status == DruckStatus.Bereit;
        }
        /// <summary>
        /// Überprüft, ob der Druck gestoppt werden kann
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static bool IsDruckStopbar(IDrucklisteItem i) {
            return i.Ausführender_Computer != null && i.Status == DruckStatus.Bereit;
        }
        /// <summary>
        /// Startet den Druck der Dokumente der angegebenen Drucklistenitems
        /// </summary>
        /// <param name="items"></param>
        public void StartDruck(IEnumerable<IDrucklisteItem> items) {
            // The ids are a deferred projection, so the items are read only when the repository
            // enumerates them.
            var ids = GetDrucklistenIds(items);
            druckRepository.MarkForPrint(ids);
        }
        /// <summary>
        /// Stoppt den Druck der Dokumente der angegebenen Drucklistenitems
        /// </summary>
        /// <param name="items"></param>
        public void StopDruck(IEnumerable<IDrucklisteItem> items) {

            var ids = GetDrucklistenIds(items);
            druckRepository.RemoveAllPrintMarksForHost(ids);
        }

        private IEnumerable<int> GetDrucklistenIds(IEnumerable<IDrucklisteItem> items) {
            return items.Select(i => i.DrucklisteId);
        }

        public bool ExistEndDokumentMonitor(IEnumerable<IDrucklisteItem> items) {

            return drucklisteItemManager.ExistEndDokumentMonitor(items);
        }

        private void RemoveItemsNotForDokumentablageFrom(List<IDrucklisteItem> items) {
            //Nicht zur Dokumentablage gehörende Dateien werden herausgefiltert
            items.RemoveAll(o => !o.Dokumentablage);
        }

        /// <summary>
        /// An empty selection means "all finished items": the list is then filled from DataSource
        /// with the items in status Erledigt.
        /// </summary>
        private void DrucklisteItemsToAblage(IEnumerable<IDrucklisteItem> items, bool exceptItemsNotForDokumentablage, Func<int, bool> questionBeforeTransferToAblage, Action infoIfNoItemsWereTransfered) {

            // Copies the input, so the RemoveAll below never changes the caller's sequence.
            var listItems = new List<IDrucklisteItem>(items);
            if (listItems.Count == 0) {
                // For example, an empty selection while the list shows two Erledigt items and one
                // Bereit item gives a working list of the two Erledigt items.
                listItems = GetErledigteItems();
            }

            if (exceptItemsNotForDokumentablage) {
                RemoveItemsNotForDokumentablageFrom(listItems);
            }

            var itemCount = listItems.Count;
            // The question is asked only when something is left. If the count is 0 or the user
            // says no, the info action runs when one is given. Example: MoveToAblage with three
            // selected items that are all outside the Dokumentablage leaves a count of 0, so the
            // info message is shown.
            if (itemCount > 0 && questionBeforeTransferToAblage != null && questionBeforeTransferToAblage(itemCount)) {
                //Nachfrage
                TransferToAblageAndRemove(listItems);
            } else if (infoIfNoItemsWereTransfered != null) {
                infoIfNoItemsWereTransfered();
            }
        }

        private IEnumerable<IDrucklisteItem> GetAllItemsOrNull() {
            // Gives null when DataSource does not hold IDrucklisteItem elements; callers treat
            // that as an empty list.
            return DataSource as IEnumerable<IDrucklisteItem>;
        }

        private List<IDrucklisteItem> GetErledigteItems() {
            var erledigteItems = new List<IDrucklisteItem>();
            var allItemsOrNull = GetAllItemsOrNull();
            if (allItemsOrNull != null) {
                foreach (IDrucklisteItem item in allItemsOrNull) {
                    if (item.Status == DruckStatus.Erledigt) {
                        erledigteItems.Add(item);
                    }
                }
            }
            return erledigteItems;
        }
        /// <summary>
        /// An iterator: onItemNotForAblage runs only while the result is enumerated, and again for
        /// each skipped item on every new enumeration.
        /// </summary>
        public IEnumerable<IDrucklisteItem> FilterItemsOnlyForAblage(IEnumerable<IDrucklisteItem> items, Action<IDrucklisteItem> onItemNotForAblage) {
            foreach (IDrucklisteItem item in items) {
                if (!item.Dokumentablage) {
                    onItemNotForAblage(item);
                    continue;
                }
                yield return item;
            }
        }

        /// <summary>
        /// Verschiebt die Elemente in die Dokumentenablage und löscht sie in der Drucklist.
        /// Enthält die Liste der Items nicht für die Dokumentenablage geeignete Items, werden diese vorher aus der Auswahl entfernt.
        /// </summary>
        /// <param name="items"></param>
        public void MoveToAblage(IEnumerable<IDrucklisteItem> items) {

            // Items not meant for the Dokumentablage are dropped first, and the user is told when
            // nothing remains or when the question is declined.
            DrucklisteItemsToAblage(items,
                exceptItemsNotForDokumentablage: true,
                questionBeforeTransferToAblage: QuestionForMoveToAblage,
                infoIfNoItemsWereTransfered: InfoForNoItemsWereTransfered
            );
        }

        /// <summary>
        /// Löscht die Elemente. 
        /// </summary>
        /// <param name="items"></param>
        public void Delete(IEnumerable<IDrucklisteItem> items) {
            // Selecting every row counts as "all finished ones", so a full selection of several
            // rows is swapped for the items in status Erledigt.
            var newItems = EntscheideÜberItems(items, GetErledigteItems);

            DrucklisteItemsToAblage(newItems,
                exceptItemsNotForDokumentablage: false,
                questionBeforeTransferToAblage: QuestionForDelete,
                infoIfNoItemsWereTransfered: null);
        }

        private IEnumerable<IDrucklisteItem> EntscheideÜberItems(IEnumerable<IDrucklisteItem> items, Func<IEnumerable<IDrucklisteItem>> onAllItems) {
            // Only counts are compared, not identity, and both sequences are enumerated once.
            // Example: with 5 rows shown and 5 selected, the selection is replaced by the Erledigt
            // items. With 1 row shown and 1 selected, it is kept, because more than one row is
            // required.
            var inputItemsCount = items.Count();
            var allItemsCount = GetAllItemsOrNull()?.Count() ?? 0;

            if (allItemsCount == inputItemsCount && allItemsCount > 1) {
                items = onAllItems();
            }
            return items;
        }

        private void InfoForNoItemsWereTransfered() {
            userCommunicator.Value.Info("In die Dokumentablage verschieben", "In der Auswahl befanden sich keine Elemente, die in die Dokumentablage verschoben werden konnten.");
        }

        private bool QuestionForMoveToAblage(int count) {

            // The note about removed entries is always placed in front. The wording is singular
            // for one item and states the count otherwise.
            var questionText = "Einträge, die nicht in die Dokumentablage verschoben werden, wurden ggf. aus der getroffenen Auswahl entfernt.\n" +
                (count == 1
                ? "Möchten Sie das augewählte Element wirklich in die Dokumentablage verschieben?"
                : $"Möchten Sie die {count} ausgewählten Elemente wirklich in die Dokumentablage verschieben?"
            );

            return userCommunicator.Value.Question("Löschen", questionText);
        }

        private bool QuestionForDelete(int count) {

            var questionText = count == 0
                ? "Möchten Sie alle erledigten Druckdateien löschen?"
                : count == 1
                    ? "Möchten Sie das augewählte Element wirklich aus der Druckliste entfernen?"
                    : $"Möchten Sie die {count} ausgewählten Elemente wirklich aus der Druckliste entfernen?";

            return userCommunicator.Value.Question("Löschen", questionText);
        }

        private void TransferToAblageAndRemove(List<IDrucklisteItem> items) {
            // Once the user agrees, this stays true for the rest of the loop, so the question
            // about unfinished jobs is asked at most once per call.
            bool continueWithoutErledigteItems = false;

            if (items.Count > 0) {

                try {

                    BeginMoveToAblage?.Invoke(this, new EventArgs<int>(items.Count));

                    //Dokumente in die Ablage verschieben
                    foreach (var item in items) {
                        MovingDokumentToAblage?.Invoke(this, new EventArgs<IDrucklisteItem>(item));
                        // The question comes up only at the first item that is not in status
                        // Erledigt.
                        if (!continueWithoutErledigteItems && item.Status != DruckStatus.Erledigt) {
                            continueWithoutErledigteItems = userCommunicator.Value.Question("Dokumente einlagern", "Achtung: Einige Druckaufträge sind noch nicht erledigt. Möchten Sie fortfahren?", false);
                        }
                        // If the user declines, the loop stops at the first unfinished item. Items
                        // before it have already been transferred, and the items after it are left
                        // untouched.
                        if (!continueWithoutErledigteItems && item.Status != DruckStatus.Erledigt) {
                            break;
                        } else {


                            try {
                                // A failing item that throws InvalidOperationException is
                                // reported, its document is opened in the monitor, and the loop
                                // goes on. Any other exception ends the whole loop through the
                                // outer catch.
                                dokumentenManagement.RemoveFromDrucklisteAndSendToAblage(item.DrucklisteId, item.DokumentId, item.DruckartId);

                            } catch (InvalidOperationException ex) {
                                userCommunicator.Value.Error("Druckliste löschen", ex);
                                editWithDokumentMonitor(item.DokumentId);
                            }
                        }
                    }
                } catch (Exception ex) {
                    userCommunicator.Value.Error("Dokumente einlagern", ex);
                } finally {
                    // Raised even after an error, so listeners always see an End for each Begin.
                    EndMoveToAblage?.Invoke(this, EventArgs.Empty);
                }

                //aktualisierte Items laden
                ResetErrors();
                // Errors are reset and the list is reloaded after every attempt, including a
                // partial or failed one, so the view shows what actually moved.
                Load();
            }
        }

        /// <summary>
        /// Überträgt die Verantwortung für alle Elemente an den Anmeldenden.
        /// </summary>
        /// <param name="items"></param>
        /// <returns>Anzahl von denen, bei denen der Monitor geöffnet wird.</returns>
        public int EndDokumentMonitor(IEnumerable<IDrucklisteItem> items) {

            int internalDocuments = 0;
            foreach (var item in items) {
                // Only items that are in progress and belong to the user, as decided by the item
                // manager, are reopened. The return value counts the monitors that were opened.
                if (item.InBearbeitung && drucklisteItemManager.IsDrucklisteItemUsersOwnDocument(item)) {
                    editWithDokumentMonitor(item.DokumentId);
                    internalDocuments++;
                }
            }
            return internalDocuments;
        }
        /// <summary>
        /// Setzt den Status aller Items auf "druckStatus"
        /// </summary>
        /// <param name="items"></param>
        /// <param name="druckStatus"></param>
        public void SetSelectedItemsStatus(IEnumerable<IDrucklisteItem> items, DruckStatus druckStatus) {
            foreach (var item in items) {

                // The status is assigned only when it differs, so items already in the target
                // status receive no write.
                if (item.Status != druckStatus) {
                    item.Status = druckStatus;
                }
            }
        }
    }
}
