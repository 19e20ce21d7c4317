/*
 * View model of the dunning list that turns the grid's print and preview into reminder writing.
 * While WriteReminder is on, the Printing hook hands the job to the controller. AllowPrint then
 * enables the buttons only when no batch is running and the controller says reminders can be
 * written. ProcessingReminder marks a running batch and blocks closing. Each change of either
 * flag, and each Mahnen cell change through MahnenChangedCommand, refreshes the can-execute state
 * of preview, print and close. CloseForm is supplied from outside and called by CloseCommand.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using System;

namespace VELVORA.GEObüro.Mahnungen
{
    public class MahnlisteViewModel : GridViewModel
    {
        private readonly MahnlisteController MahnlisteController;
        private Action closeForm;
        private bool writeReminder;
        private bool processingReminder;
        private DefaultCommand closeCommand;
        private DefaultCommand mahnenChangedCommand;
        private DefaultCommand busyCommand;

        /// <summary>
        /// Each property setter here skips equal values and otherwise raises OnPropertyChanged with
        /// the old and new value. The two flag setters also refresh the buttons before they notify.
        /// </summary>
        public System.Action CloseForm
        {
            get { return closeForm; }
            set
            {
                if (object.Equals(closeForm, value))
                    return;
                object oldValue = this.CloseForm;
                closeForm = value;
                object newValue = this.CloseForm;
                this.OnPropertyChanged("CloseForm", oldValue, newValue);
            }
        }

        public bool WriteReminder
        {
            get
            {
                return this.writeReminder;
            }
            set
            {
                if (this.writeReminder == value)
                    return;
                object oldValue = this.WriteReminder;
                this.writeReminder = value;
                this.OnWriteReminderChanged();
                object newValue = this.WriteReminder;
                this.OnPropertyChanged("WriteReminder", oldValue, newValue);
            }
        }

        private bool ProcessingReminder
        {
            get
            {
                return this.processingReminder;
            }
            set
            {
                if (this.processingReminder == value)
                    return;
                object oldValue = this.ProcessingReminder;
                this.processingReminder = value;
                this.OnProcessingReminderChanged();
                object newValue = this.ProcessingReminder;
                this.OnPropertyChanged("ProcessingReminder", oldValue, newValue);
            }
        }

        public MahnlisteViewModel(
          MahnlisteController mahnlisteController,
          IMergeService mergeService,
          Lazy<IUserCommunicator> userCommunicator,
          [KeyFilter(Zugriffsrechte.Mahnliste)] IGBZugriffsrecht zugriffsrecht,
          IWaitController waitController)
          : base(mahnlisteController, mergeService, userCommunicator, zugriffsrecht, waitController, (IFirmaSelection)null)
        {
            this.MahnlisteController = mahnlisteController;
            this.CloseCommand = new DefaultCommand(new Action<object>(this.Close), new Func<object, bool>(this.CanClose));
            this.MahnenChangedCommand = new DefaultCommand(_ => this.NotifyButtonsExecuteChanged());
            this.BusyCommand = new DefaultCommand(_ => this.ShowBusyError());
            this.Printing += new Func<object, bool>(this.MahnlisteViewModel_Printing);
            this.AllowPrint += new Func<object, bool, bool>(this.MahnlisteViewModel_AllowPrint);
        }

        /// <summary>
        /// Returns true when reminders are off, and false after handing the job to the controller.
        /// The parameter must be a non-null bool here because of the plain cast. ProcessingReminder
        /// is reset in finally, so the buttons come back even when writing throws.
        /// </summary>
        private bool MahnlisteViewModel_Printing(object o)
        {
            if (!this.WriteReminder)
                return true;
            try
            {
                this.ProcessingReminder = true;
                this.MahnlisteController.WriteReminders((bool)o);
            }
            finally
            {
                this.ProcessingReminder = false;
            }
            return false;
        }

        /// <summary>
        /// With reminders off, the base decision passes through unchanged; with them on,
        /// AllowPrintReminder replaces it.
        /// </summary>
        private bool MahnlisteViewModel_AllowPrint(object o, bool allowPrint)
        {
            return !this.WriteReminder ? allowPrint : this.AllowPrintReminder(o);
        }

        private bool AllowPrintReminder(object o)
        {
            // The nullable cast accepts a null parameter, unlike the cast in the Printing handler.
            // A running batch disables printing before the controller is asked.
            return !this.ProcessingReminder && this.MahnlisteController.CanWriteReminder((bool?)o);
        }

        public DefaultCommand CloseCommand
        {
            get
            {
                return this.closeCommand;
            }
            private set
            {
                if (object.Equals(this.closeCommand, value))
                    return;
                object oldValue = this.CloseCommand;
                this.closeCommand = value;
                object newValue = this.CloseCommand;
                this.OnPropertyChanged("CloseCommand", oldValue, newValue);
            }
        }

        public DefaultCommand MahnenChangedCommand
        {
            get
            {
                return this.mahnenChangedCommand;
            }
            private set
            {
                if (object.Equals(this.mahnenChangedCommand, value))
                    return;
                object oldValue = this.MahnenChangedCommand;
                this.mahnenChangedCommand = value;
                object newValue = this.MahnenChangedCommand;
                this.OnPropertyChanged("MahnenChangedCommand", oldValue, newValue);
            }
        }

        public DefaultCommand BusyCommand
        {
            get
            {
                return this.busyCommand;
            }
            private set
            {
                if (object.Equals(this.busyCommand, value))
                    return;
                object oldValue = this.BusyCommand;
                this.busyCommand = value;
                object newValue = this.BusyCommand;
                this.OnPropertyChanged("BusyCommand", oldValue, newValue);
            }
        }

        public override void InitAfterBinding()
        {
            base.InitAfterBinding();
            // Reminder mode is switched on after binding, and the setter's notification refreshes
            // the buttons. Setting ProcessingReminder to false changes nothing unless it was true.
            this.WriteReminder = true;
            this.ProcessingReminder = false;
        }

        protected void NotifyButtonsExecuteChanged()
        {
            // All three commands depend on the flags and on the Mahnen marks, so they are
            // refreshed together.
            this.PreviewCommand.RaiseCanExecuteChanged();
            this.PrintCommand.RaiseCanExecuteChanged();
            this.CloseCommand.RaiseCanExecuteChanged();
        }

        protected virtual void Close(object o)
        {
            // Does nothing until CloseForm has been assigned.
            if (this.CloseForm == null)
                return;
            this.CloseForm();
        }

        protected virtual bool CanClose(object o)
        {
            // Closing is refused while a batch is being written.
            return !this.ProcessingReminder;
        }

        protected void ShowBusyError()
        {
            this.userCommunicator.Value.Error("Mahnliste in bearbeitung", "Es gibt noch ausstehende Mahnungen die bearbeitet werden!");
        }

        private void OnWriteReminderChanged()
        {
            this.NotifyButtonsExecuteChanged();
        }

        private void OnProcessingReminderChanged()
        {
            this.NotifyButtonsExecuteChanged();
        }
    }
}
