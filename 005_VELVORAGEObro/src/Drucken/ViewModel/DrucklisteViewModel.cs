/*
 * Grid view model for the Druckliste that exposes commands and forwards them to the
 * DrucklisteController held by the base class. The view supplies the current selection through the
 * GetSelectedViewitems and UnSelectItem delegates. Delete, MoveToAblage and the status change read
 * the selection from that delegate, while the start, stop and end-monitor commands receive their
 * items as the command parameter. While MoveToAblageProgressInfo reports a running move, the
 * selection-based commands are disabled and closing the form is refused with an error message.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Drucken.Initializer;
using VELVORA.GEObüro.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Drucken.ViewModel
{
    public class DrucklisteViewModel : GridViewModel
    {
        private Func<IDrucklisteItem[]> getSelectedViewitems;
        private Action<IDrucklisteItem> unSelectItem;
        private bool busyErrorShown;

        public Func<IDrucklisteItem[]> GetSelectedViewitems
        {
            get { return getSelectedViewitems; }
            set
            {
                // Delegate Equals compares target and method, so assigning an equivalent delegate
                // raises no change notification; the same check guards UnSelectItem.
                if (Equals(getSelectedViewitems, value))
                {
                    return;
                }
                var oldValue = getSelectedViewitems;
                getSelectedViewitems = value;
                var newValue = getSelectedViewitems;
                OnPropertyChanged(nameof(GetSelectedViewitems), oldValue, newValue);
            }
        }

        public Action<IDrucklisteItem> UnSelectItem
        {
            get { return unSelectItem; }
            set
            {
                if (Equals(unSelectItem, value))
                {
                    return;
                }
                var oldValue = unSelectItem;
                unSelectItem = value;
                var newValue = unSelectItem;
                OnPropertyChanged(nameof(UnSelectItem), oldValue, newValue);
            }
        }

        public DrucklisteViewModel(DrucklisteController controller, IMergeService mergeService, Lazy<IUserCommunicator> userCommunicator, MoveToAblageProgressInfo moveToAblageProgressInfo, [KeyFilter(Zugriffsrechte.Druckliste)]IGBZugriffsrecht zugriffsrecht, IWaitController waitController)
            : base(controller, mergeService, userCommunicator, zugriffsrecht, waitController, (IFirmaSelection)null)
        {
            MoveToAblageProgressInfo = moveToAblageProgressInfo;

            MoveToAblageCommand = new DefaultCommand(o =>
            {
                MoveToAblage();
            }, 
            o =>
            {
                // CanDelete runs first, so when deleting is not allowed, CanSelectViewItems and
                // its busy message are never reached.
                return CanDelete() && CanSelectViewItems();
            });

            SetSelectedItemsStatusCommand = new DefaultCommand(o =>
            {
                SetSelectedItemsStatus((DruckStatus)o);
            }, o =>
            {
                // CanSelectViewItems runs first and returns false when no selection delegate is
                // set, which keeps CanSetSelectedItemsStatus from invoking a null delegate.
                return CanSelectViewItems() && CanSetSelectedItemsStatus();
            });

            DeleteCommand = new DefaultCommand(o =>
            {
                Delete();
            },
            o =>
            {
                return CanDelete() && CanSelectViewItems();
            });

            EndDokumentMonitorCommand = new DefaultCommand(EndMonitor, ExistItemsForEndMonitor);

            StarteDruckCommand = new DefaultCommand(StarteDruck, CanStartDruck);
            StoppeDruckCommand = new DefaultCommand(StopDruck, CanStopDruck);
        }

        private bool CanStopDruck(object o)
        {
            // A null parameter, or one that is not a sequence of IDrucklisteItem, gives false;
            // otherwise a single stoppable item is enough.
            return o is IEnumerable<IDrucklisteItem> druckItems && druckItems.Any(DrucklisteController.IsDruckStopbar);
        }

        private void StopDruck(object o)
        {
            DrucklisteController.StopDruck((IEnumerable<IDrucklisteItem>)o);
            Load();
        }

        private bool CanStartDruck(object o)
        {
            return o is IEnumerable<IDrucklisteItem> druckItems && druckItems.Any(DrucklisteController.IsDruckStartbar);
        }

        private void StarteDruck(object o)
        {
            DrucklisteController.StartDruck((IEnumerable<IDrucklisteItem>)o);
            Load();
        }

        private bool ExistItemsForEndMonitor(object args)
        {
            return args is IEnumerable<IDrucklisteItem> druckItems && DrucklisteController.ExistEndDokumentMonitor(druckItems);
        }

        private void EndMonitor(object args)
        {
            var druckItems = (IEnumerable<IDrucklisteItem>)args;
            // The list is reloaded only when the controller reports at least one ended monitor, so
            // a call that ends nothing leaves the grid untouched.
            if (DrucklisteController.EndDokumentMonitor(druckItems) > 0)
            {
                LoadCommand.Execute(null);
            }
        }

        private DrucklisteController DrucklisteController => (DrucklisteController)Controller;

        public DefaultCommand StarteDruckCommand { get; }
        public DefaultCommand StoppeDruckCommand { get; }
        public DefaultCommand EndDokumentMonitorCommand { get; }
        public DefaultCommand MoveToAblageCommand { get; }
        public DefaultCommand SetSelectedItemsStatusCommand { get; }
        public DefaultCommand DeleteCommand { get; }

        public MoveToAblageProgressInfo MoveToAblageProgressInfo { get; }


        private void MoveToAblage()
        {
            var viewItems = GetSelectedViewitems();
            // The view's UnSelectItem delegate goes to the filter together with the selection, and
            // only the filtered items are moved.
            var itemsForAblage = DrucklisteController.FilterItemsOnlyForAblage(viewItems, UnSelectItem);
            DrucklisteController.MoveToAblage(itemsForAblage);
        }

        private void Delete()
        {
            var viewItems = GetSelectedViewitems();
            DrucklisteController.Delete(viewItems);
        }

        private bool CanSetSelectedItemsStatus()
        {
            // One selected row gives false and two give true, so a single row is changed through
            // normal cell editing instead.
            return GetSelectedViewitems().Length > 1;
        }

        private void SetSelectedItemsStatus(DruckStatus druckStatus)
        {
            var viewItems = GetSelectedViewitems();
            DrucklisteController.SetSelectedItemsStatus(viewItems, druckStatus);
        }

        private bool CanDelete()
        {
            return DrucklisteController.CanDelete();
        }

        private void ShowBusyError()
        {
            // userCommunicator is Lazy, so the communicator is first created when an error is
            // shown.
            userCommunicator.Value.Error("Druckliste in bearbeitung", "Es gibt noch ausstehende Aufträge die bearbeitet werden!");
        }

        /// <summary>
        /// Used in CanExecute checks; while the archive move runs the error box appears only once
        /// per move.
        /// </summary>
        private bool CanSelectViewItems()
        {
            // busyErrorShown is cleared only by a check made while no move runs, so the next move
            // can show the message again.
            if (MoveToAblageProgressInfo.ProcessingMoveToAblage)
            {
                if (!busyErrorShown)
                {
                    busyErrorShown = true;
                    ShowBusyError();
                }
            }
            else
            {
                busyErrorShown = false;
            }

            return !MoveToAblageProgressInfo.ProcessingMoveToAblage && GetSelectedViewitems != null;
        }

        public bool CanFormBeClosed()
        {
            // Unlike CanSelectViewItems, this has no latch: every refused close attempt shows the
            // message.
            var canClose = !MoveToAblageProgressInfo.ProcessingMoveToAblage;
            if (!canClose)
            {
                ShowBusyError();
            }

            return canClose;
        }
    }
}
