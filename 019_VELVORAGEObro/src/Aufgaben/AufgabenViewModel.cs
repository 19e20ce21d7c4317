/*
 * View model for the task board grid. It exposes the task groups and the commands the view binds
 * to. Done, delete and delete-all run their controller action through Execute, which then fires
 * SaveOnChangeCommand. That command may only run while SofortSpeichern is on, and it then runs the
 * base SaveCommand, so changes are saved at once or left pending. Load fills the group list before
 * the base class loads the tasks.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.ViewProperties;

namespace VELVORA.GEObüro.Aufgaben
{

	public class AufgabenViewModel : GridViewModel
	{
        private readonly AufgabenGruppenController aufgabenGruppeController;
        /// <summary>
        /// Read by SaveOnChangeCommand's can-execute condition, so it decides whether changes made
        /// through Execute are saved immediately.
        /// </summary>
        private bool sofortSpeichern;
        private BindingList<IAufgabenGruppeItem> gruppen;
        private DefaultCommand<IAufgabeItem> openLinkCommand;
        private DefaultCommand<IAufgabeItem> deleteCommand;
        private DefaultCommand<IAufgabeItem> shareCommand;
        private DefaultCommand<IAufgabeItem> doneCommand;
        private DefaultCommand<int> addTaskCommand;
        private DefaultCommand deleteAllDoneCommand;
        private DefaultCommand saveOnChangeCommand;

        public bool SofortSpeichern
        {
            get { return sofortSpeichern; }
            set
            {
                // Equal values return early, so bindings get no redundant change notification.
                if (sofortSpeichern == value)
                {
                    return;
                }

                sofortSpeichern = value;
                OnChanged(AufgabenViewModelProperties.SofortSpeichern);
            }
        }

        public BindingList<IAufgabenGruppeItem> Gruppen
        {
            get { return gruppen; }
            private set
            {
                // Because of this check, assigning the same list instance again raises no
                // notification; Load relies on resetting to null first.
                if (Equals(gruppen, value))
                {
                    return;
                }

                gruppen = value;
                OnChanged(AufgabenViewModelProperties.Gruppen);
            }
        }

        public DefaultCommand<IAufgabeItem> OpenLinkCommand
        {
            get { return openLinkCommand; }
            private set
            {
                if (Equals(openLinkCommand, value))
                {
                    return;
                }

                openLinkCommand = value;
                OnChanged(AufgabenViewModelProperties.OpenLinkCommand);
            }
        }

        public DefaultCommand<IAufgabeItem> DeleteCommand
        {
            get { return deleteCommand; }
            private set
            {
                if (Equals(deleteCommand, value))
                {
                    return;
                }

                deleteCommand = value;
                OnChanged(AufgabenViewModelProperties.DeleteCommand);
            }
        }

        public DefaultCommand<IAufgabeItem> ShareCommand
        {
            get { return shareCommand; }
            private set
            {
                if (Equals(shareCommand, value))
                {
                    return;
                }

                shareCommand = value;
                OnChanged(AufgabenViewModelProperties.ShareCommand);
            }
        }

        public DefaultCommand<IAufgabeItem> DoneCommand
        {
            get { return doneCommand; }
            private set
            {
                if (Equals(doneCommand, value))
                {
                    return;
                }

                doneCommand = value;
                OnChanged(AufgabenViewModelProperties.DoneCommand);
            }
        }
        public DefaultCommand<int> AddTaskCommand
        {
            get { return addTaskCommand; }
            private set
            {
                if (Equals(addTaskCommand, value))
                {
                    return;
                }

                addTaskCommand = value;
                OnChanged(AufgabenViewModelProperties.AddTaskCommand);
            }
        }

        public DefaultCommand DeleteAllDoneCommand
        {
            get { return deleteAllDoneCommand; }
            private set
            {
                if (Equals(deleteAllDoneCommand, value))
                {
                    return;
                }

                deleteAllDoneCommand = value;
                OnChanged(AufgabenViewModelProperties.DeleteAllDoneCommand);
            }
        }

        public DefaultCommand SaveOnChangeCommand
        {
            get { return saveOnChangeCommand; }
            private set
            {
                if (Equals(saveOnChangeCommand, value))
                {
                    return;
                }

                saveOnChangeCommand = value;
                OnChanged(AufgabenViewModelProperties.SaveOnChangeCommand);
            }
        }

        public AufgabenViewModel(AufgabenController controller, AufgabenGruppenController aufgabenGruppeController, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, IWaitController waitController, IFirmaSelection firma) : base(controller, null, userCommunicator, zugriffsrecht, waitController, firma)
		{
            this.aufgabenGruppeController = aufgabenGruppeController;
            // Requires save permission because marking a task as done rewrites its group id.
            DoneCommand = new DefaultCommand<IAufgabeItem>(i =>
            {
                Execute(controller.MakeTaskDone, i);
            }, _ => IsSpeichernErlaubt());

            DeleteCommand = new DefaultCommand<IAufgabeItem>(i =>
            {
                // DeleteTask asks the user first; the save-on-change step in Execute still runs if
                // the user declines.
                Execute(item => DeleteTask(item, controller), i);

            }, _ => IsLöschenErlaubt());

            // OpenLink and Share have no can-execute condition and are not wrapped in Execute, so
            // no save follows them.
            OpenLinkCommand = new DefaultCommand<IAufgabeItem>(controller.OpenLink);

            DeleteAllDoneCommand = new DefaultCommand(i=>
            {
                Execute(() => DeleteAllTasksFromDoneGroup(controller));
            }, _ => IsLöschenErlaubt());

            ShareCommand = new DefaultCommand<IAufgabeItem>(controller.Share);
            // The command parameter is the target group id. AddTask is not wrapped in Execute, so
            // a new task is not saved on creation.
            AddTaskCommand = new DefaultCommand<int>(controller.AddTask, _ => IsNeuErlaubt());
            // Runs the base SaveCommand, but only while SofortSpeichern is true.
            SaveOnChangeCommand = new DefaultCommand(_ =>
            {
                Command.Execute(SaveCommand, null);
            }, _ => SofortSpeichern);
        }

        /// <summary>
        /// Both overloads run the action first and then fire SaveOnChangeCommand, which saves only
        /// when immediate saving is enabled.
        /// </summary>
        private void Execute(Action method)
        {
            method();
            Command.Execute(SaveOnChangeCommand, null);
        }
        private void Execute<T>(Action<T> method, T value)
        {
            method(value);
            Command.Execute(SaveOnChangeCommand, null);
        }

        private void DeleteTask(IAufgabeItem item, AufgabenController controller)
        {
            if (AskForDeleteItem(item))
            {
                controller.DeleteTask(item);
            }
        }

        private void DeleteAllTasksFromDoneGroup(AufgabenController controller)
        {
            if (AskForDeleteAllItemsInAGroup())
            {
                controller.DeleteAllTaskFromDoneGroup();
            }
        }

        private bool AskForDeleteItem(IAufgabeItem aufgabeItem)
        {
            // The permission is checked again here, so a call from any path returns false without
            // prompting when deletion is not allowed.
            if(IsLöschenErlaubt() == false)
            {
                return false;
            }
            return userCommunicator.Value.Question("Aufgaben", "Soll die Aufgabe gelöscht werden?", true);
        }

        private bool AskForDeleteAllItemsInAGroup()
        {
            // No permission check here; DeleteAllDoneCommand's can-execute condition already
            // requires IsLöschenErlaubt.
            return userCommunicator.Value.Question("Aufgaben", "Sollen alle Aufgaben der Gruppe gelöscht werden?", true);
        }

        protected override void Load()
        {
            aufgabenGruppeController.Load();
            // Resetting to null first makes the setter raise a change even when Items returns the
            // same list instance as before.
            Gruppen = null;
            Gruppen = aufgabenGruppeController.Items;
            // Groups are loaded before the base load, so the group list is in place when the tasks
            // arrive.
            base.Load();
        }
    }
}
