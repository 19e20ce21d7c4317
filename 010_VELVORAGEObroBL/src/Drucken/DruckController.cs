/*
 * Manages one user's print jobs: it loads them through a repository that must also be an
 * IDruckRepository, and offers commands to mark jobs for printing, stop printing, change status,
 * open the document or switch user. A time trigger calls ProcessDruckJobs on each tick while no
 * transaction guard is active. OnLoading stops that trigger and OnLoaded starts it again. After
 * each load and each save the controller checks for active print marks and, if it finds any,
 * pushes a message to open the print manager. While SofortDruckAktiv is set, every
 * ProcessDruckJobs call also marks all ready jobs. The constructor registers the print-all option
 * with the settings, offers to take over jobs started on another computer, and publishes itself
 * through the static Instance.
 */
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL.Drucken;
using NLog;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.BL.Drucken
{
    public class DruckController : ItemController<DruckItem, IDruckItem, int>
    {
        private IDruckOptionSettings settings;
        private readonly IDruckRepository druckRepository;
        private readonly IExecutor executor;
        private readonly IDokumentFile file;
        private readonly IProcessMessageManager processMessageManager;
        private readonly ITimeTrigger trigger;
        private readonly IUserCommunicator user;
        /// <summary>
        /// One option object registered with the settings; its DefaultAllesDrucken holds the stored
        /// answer that StartDruckAll reads and writes.
        /// </summary>
        private readonly DruckAllesOption druckAllesOption = new DruckAllesOption();
        public DefaultCommand DruckStopCommand
        {
            get { return druckStopCommand; }
            private set
            {
                if (Equals(druckStopCommand, value))
                {
                    return;
                }

                druckStopCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand DruckAllCommand
        {
            get { return druckAllCommand; }
            private set
            {
                if (Equals(druckAllCommand, value))
                {
                    return;
                }

                druckAllCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand DruckCommand
        {
            get { return druckCommand; }
            private set
            {
                if (Equals(druckCommand, value))
                {
                    return;
                }

                druckCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand AktualisierenCommand
        {
            get { return aktualisierenCommand; }
            private set
            {
                if (Equals(aktualisierenCommand, value))
                {
                    return;
                }

                aktualisierenCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand SetStatusErledigtCommand
        {
            get { return setStatusErledigtCommand; }
            private set
            {
                if (Equals(setStatusErledigtCommand, value))
                {
                    return;
                }

                setStatusErledigtCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand SetStatusBereitCommand
        {
            get { return setStatusBereitCommand; }
            private set
            {
                if (Equals(setStatusBereitCommand, value))
                {
                    return;
                }

                setStatusBereitCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand SetStatusZurückgestelltCommand
        {
            get { return setStatusZurückgestelltCommand; }
            private set
            {
                if (Equals(setStatusZurückgestelltCommand, value))
                {
                    return;
                }

                setStatusZurückgestelltCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand EditCommand
        {
            get { return editCommand; }
            private set
            {
                if (Equals(editCommand, value))
                {
                    return;
                }

                editCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand SwitchUserCommand
        {
            get { return switchUserCommand; }
            private set
            {
                if (Equals(switchUserCommand, value))
                {
                    return;
                }

                switchUserCommand = value;
                OnPropertyChanged();
            }
        }
        public DefaultCommand ShowDrucklisteCommand
        {
            get { return showDrucklisteCommand; }
            private set
            {
                if (Equals(showDrucklisteCommand, value))
                {
                    return;
                }

                showDrucklisteCommand = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Maps the base Id to a nullable value: an Id of 0 reads as null, and ExistDruckAuftrag
        /// relies on this because null &gt; 0 is false.
        /// </summary>
        public int? DruckItemId
        {
            get
            {
                if (Id == 0)
                {
                    return null;
                }
                return Id;
            }
            set
            {
                if (DruckItemId == value)
                {
                    return;
                }

                // Setting null stores 0, so clearing the selection and selecting Id 0 end in the
                // same state.
                Id = value.GetValueOrDefault();
                OnPropertyChanged();
            }
        }
        public IEnumerable<IDruckItem> DruckItems
        {
            get { return druckItems; }
            private set
            {
                if (Equals(druckItems, value))
                {
                    return;
                }

                druckItems = value;
                OnPropertyChanged();
            }
        }
        public bool SofortDruckAktiv
        {
            get { return sofortDruckAktiv; }
            set
            {
                if (sofortDruckAktiv == value)
                {
                    return;
                }

                sofortDruckAktiv = value;
                OnPropertyChanged();
            }
        }
        public int UserId
        {
            get => userId;
            set
            {
                if (userId == value)
                {
                    return;
                }

                userId = value;
                // OnUserIdChanged runs before listeners are notified, so the repository already
                // filters by the new user and the jobs are reloaded when the change event fires.
                OnUserIdChanged();
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Starts at -1, so any first assignment of a different id, 0 included, counts as a change
        /// and triggers a reload.
        /// </summary>
        private int userId = -1;

        public ITimeTrigger Trigger => trigger;
        private DefaultCommand druckStopCommand;
        private DefaultCommand druckAllCommand;
        private DefaultCommand druckCommand;
        private DefaultCommand aktualisierenCommand;
        private DefaultCommand setStatusErledigtCommand;
        private DefaultCommand setStatusBereitCommand;
        private DefaultCommand setStatusZurückgestelltCommand;
        private DefaultCommand editCommand;
        private DefaultCommand switchUserCommand;
        private DefaultCommand showDrucklisteCommand;
        /// <summary>
        /// Holds every command so that RaiseCanExecutes can refresh them all after each load.
        /// </summary>
        private DefaultCommand[] AllCommands;
        private IEnumerable<IDruckItem> druckItems;
        
        private bool sofortDruckAktiv;

        /// <summary>
        /// Assigned at the end of the constructor; each newly built controller replaces the
        /// previous one.
        /// </summary>
        public static DruckController Instance { get; set; }

        public DruckController(
            IDataRowItemRepository<IDruckItem> repository,
            ITimeTrigger trigger,
            IDokumentFile file,
            IUserCommunicator user,
            IProcessMessageManager processMessageManager,
            IExecutor executor,
            IDruckOptionSettings settings) : base(repository)
        {
            this.settings = settings;
            this.executor = executor;
            this.processMessageManager = processMessageManager;
            this.user = user;
            this.file = file;
            this.trigger = trigger;
            // The repository passed in must also implement IDruckRepository, or this cast throws
            // during construction.
            this.druckRepository = (IDruckRepository)Repository;
            repository.ReadUncommited = true;

            settings.AddSettingsItem(druckAllesOption);

            // The question appears only when the user still has active jobs. Answering yes resets
            // their host, so this computer takes them over.
            if (druckRepository.ExistActivePrintJobsForUser())
            {
                if (this.user.Question("Drucken", "Es existieren noch aktive Druckaufträge, die auf einem anderen Computer gestartet wurden. Sollen diese nun auf dem aktuellen Computer ausgeführt werden?", true, null))
                {
                    druckRepository.ResetHostForUser();
                }
            }

            // Runs once at start, so marks left from earlier saves open the print manager right
            // away.
            ProcessPrintMarks();

            InitCommands();
            InitDruckProcessTrigger();
            Instance = this;
        }

        private void InitDruckProcessTrigger()
        {
            trigger.Triggered += (_, __) =>
            {
                // Ticks that arrive during an active transaction are skipped rather than queued,
                // so a reload never runs inside a transaction.
                if (!TransactionsGuard.IsActive)
                {
                    ProcessDruckJobs();
                }
            };
            trigger.Start();
        }

        private void StartPrintProcess()
        {
            processMessageManager.PushOpenPrintManager();
        }

        private void InitCommands()
        {
            // Printing and editing need a selected job, meaning DruckItemId above 0.
            Func<object, bool> druckenUndBearbeitenBedingung = o => ExistDruckAuftrag();
            // The command parameter must be a DruckStatus, or the cast throws. The command is
            // disabled when the selected job already has that status, so "Bereit" on a job that is
            // already Bereit cannot run.
            Func<object, bool> statusÄndernBedingung = o => ExistDruckAuftrag() && Item != null && (DruckStatus)o != Item.DruckStatus;

            AllCommands = new[]
            {
                DruckAllCommand = new DefaultCommand(o =>
                {
                    StartDruckAll();
                }, druckenUndBearbeitenBedingung),

                DruckCommand = new DefaultCommand(o =>
                {
                    StartDruck(Item);
                }, druckenUndBearbeitenBedingung),

                DruckStopCommand = new DefaultCommand(o =>
                {
                    StopDruck();
                }),

                 AktualisierenCommand = new DefaultCommand(Aktualisiere),

                ShowDrucklisteCommand = new DefaultCommand(o =>
                {
                    // Needs only a non-null Item, not an Id above 0, and hands that Id to the
                    // executor under the fixed command name.
                    executor.Execute("GBDruckliste", Item.Id);
                }, o => Item != null),

                EditCommand = new DefaultCommand(o =>
                {
                    Edit(Item);
                }, druckenUndBearbeitenBedingung),

                SwitchUserCommand = new DefaultCommand(o =>
                {
                    // The parameter must be an int user id. It goes through the UserId setter, so
                    // switching user also reloads the jobs.
                    SwitchToUser((int)o);
                }),

                SetStatusBereitCommand = new DefaultCommand(o =>
                {
                    SetStatusTo(DruckStatus.Bereit);
                }, statusÄndernBedingung),

                SetStatusErledigtCommand = new DefaultCommand(o =>
                {
                    SetStatusTo(DruckStatus.Erledigt);
                }, statusÄndernBedingung),

                SetStatusZurückgestelltCommand = new DefaultCommand(o =>
                {
                    SetStatusTo(DruckStatus.Zurückgestellt);
                }, statusÄndernBedingung),
            };
        }

        /// <summary>
        /// Clears errors before reloading, so messages from the previous state do not outlast the
        /// refresh.
        /// </summary>
        private void Aktualisiere(object o)
        {
            ResetErrors();
            base.Load();
        }

        public IEnumerable<KeyValuePair<int, string>> GetUsers()
        {
            return ((IDruckRepository)Repository).GetUsers();
        }

        private void OnUserIdChanged()
        {
            ((IDruckRepository)Repository).UserId = UserId;
            ProcessDruckJobs();
        }

        /// <summary>
        /// Loads either the whole list or the list with the given job selected, then marks every
        /// ready job if immediate printing is on. It is called by the trigger, on user change,
        /// after a status change and after a stop.
        /// </summary>
        public void ProcessDruckJobs(int? selectDruckJobId = null)
        {
            if (!selectDruckJobId.HasValue)
            {
                Load();
            }
            else
            {
                Load(selectDruckJobId.Value);
            }

            if (SofortDruckAktiv)
            {
                DruckAll();
            }
        }

        private void Edit(IDruckItem o)
        {
            file.Open(o.DokumentId);
        }

        private void SwitchToUser(int userId)
        {
            UserId = userId;
        }

        /// <summary>
        /// Works on the current Item, which the status commands guarantee is non-null. It saves the
        /// change and then reloads through ProcessDruckJobs.
        /// </summary>
        private void SetStatusTo(DruckStatus druckStatus)
        {
            Item.DruckStatus = druckStatus;
            base.Save();
            ProcessDruckJobs();
        }

        /// <summary>
        /// With save false the caller collects several marks and saves once, as DruckAll does. With
        /// save true the single mark is saved and the list reloaded at once.
        /// </summary>
        private void StartDruck(IDruckItem item, bool save = true)
        {
            ((IDruckRepository)Repository).MarkForPrint(item);

            if (save)
            {
                base.Save();
                base.Load();
            }
        }

        private void StartDruckAll()
        {
            // Settings are read again first, so an answer stored since construction is taken into
            // account.
            settings.Read();

            // When a DefaultAllesDrucken value is stored it is used directly; the user is asked
            // only when none is stored.
            var druckAll = druckAllesOption.DefaultAllesDrucken ?? user.QuestionChecked("Drucken", "Wollen Sie wirklich alle bereiten Druckaufträge drucken?\n ", "Immer mit 'Ja' antworten.", false);

            if (druckAll.GetValueOrDefault())
            {
                if (!druckAllesOption.DefaultAllesDrucken.HasValue)
                {
                    druckAllesOption.DefaultAllesDrucken = true;
                    settings.Write();
                }
            }

            if (druckAll.HasValue)
            {
                DruckAll();
            }
        }

        /// <summary>
        /// Marks each job whose status is Bereit without saving, then saves and reloads once, and
        /// only if the repository has changes. With no ready jobs nothing is saved.
        /// </summary>
        private void DruckAll()
        {
            foreach (var item in DruckItems)
            {
                if (item.DruckStatus == DruckStatus.Bereit)
                {
                    StartDruck(item, save: false);
                }
            }

            if (base.Repository.HasChanges())
            {
                base.Save();
                base.Load();
            }
        }

        /// <summary>
        /// Removes print marks through the repository and reloads, so the list shows the change.
        /// </summary>
        private void StopDruck()
        {
            ((IDruckRepository)Repository).RemoveAllPrintMarksForHost(null);
            ProcessDruckJobs();
        }

        private bool ExistDruckAuftrag()
        {
            // False when no job is selected, because DruckItemId is then null.
            return DruckItemId > 0;
        }

        /// <summary>
        /// When the selection changes, DruckItems is refreshed from the repository's items and
        /// DruckItemId follows the new Item. A null Item sets Id to 0.
        /// </summary>
        protected override void OnItemChanged()
        {
            base.OnItemChanged();
            DruckItems = ((IGenericItemDataTableRepository<IDruckItem>)Repository).Items;
            DruckItemId = Item?.Id;
        }

        /// <summary>
        /// Pauses the timed reload while a job is being edited so a tick cannot replace it.
        /// DruckJobEdited must be called afterwards to resume.
        /// </summary>
        public void DruckJobEditing()
        {
            Trigger.Stop();
        }

        public void DruckJobEdited()
        {
            Trigger.Start();
        }

        protected override void OnLoading()
        {
            // Stopping the trigger before loading keeps a tick from starting a second load;
            // OnLoaded restarts it.
            Trigger.Stop();
            base.OnLoading();
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Command enablement depends on the freshly loaded selection, so every command
            // re-evaluates here.
            RaiseCanExecutes();
            ProcessPrintMarks();
            Trigger.Start();
        }

        private void RaiseCanExecutes()
        {
            foreach (var command in AllCommands)
            {
                command.RaiseCanExecuteChanged();
            }
        }

        protected override bool OnSaving()
        {
            // Saving is refused when no job is selected. Because of && the base check runs only
            // when a job is selected.
            return ExistDruckAuftrag() && base.OnSaving();
        }

        protected override void OnSaved()
        {
            base.OnSaved();
            ProcessPrintMarks();
        }

        /// <summary>
        /// Opens the print manager only when the repository reports active print marks.
        /// </summary>
        private void ProcessPrintMarks()
        {
            if (druckRepository.ExistActivePrintMarks())
            {
                StartPrintProcess();
            }
        }
    }
}
