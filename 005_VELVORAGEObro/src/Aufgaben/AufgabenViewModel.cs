/*
 * Exposes the task board actions to the view as commands and refreshes the group list on load.
 * Open-link, share and add-task call the task controller directly. Done, delete and
 * delete-all-done run through Execute, which afterwards fires SaveOnChangeCommand. That command's
 * can-execute condition is SofortSpeichern, the switch for saving each change at once. Both delete
 * paths ask the user first, and Load fetches the groups before the base load runs.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.Aufgaben.Dal;
using VELVORA.GEObüro.KanbanBoard;
using VELVORA.GEObüro.ViewModels;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aufgaben {
	public class AufgabenViewModel : GridViewModel {
		private readonly AufgabenGruppenController aufgabenGruppeController;
		/// <summary>
		/// When true, changes made through Execute are meant to be saved at once through
		/// SaveOnChangeCommand.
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

		public bool SofortSpeichern {
			get => sofortSpeichern;
			set {
				// Equal values return early so no change notification fires; the other setters
				// below follow the same pattern.
				if (sofortSpeichern == value) {
					return;
				}

				var oldValue = SofortSpeichern;
				sofortSpeichern = value;
				var newValue = SofortSpeichern;
				OnPropertyChanged(nameof(SofortSpeichern), oldValue, newValue);
			}
		}

		public BindingList<IAufgabenGruppeItem> Gruppen {
			get => gruppen;
			private set {
				if (Equals(gruppen, value)) {
					return;
				}

				var oldValue = Gruppen;
				gruppen = value;
				var newValue = Gruppen;
				OnPropertyChanged(nameof(Gruppen), oldValue, newValue);
			}
		}

		public DefaultCommand<IAufgabeItem> OpenLinkCommand {
			get => openLinkCommand;
			private set {
				if (Equals(openLinkCommand, value)) {
					return;
				}

				var oldValue = OpenLinkCommand;
				openLinkCommand = value;
				var newValue = OpenLinkCommand;
				OnPropertyChanged(nameof(OpenLinkCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<IAufgabeItem> DeleteCommand {
			get => deleteCommand;
			private set {
				if (Equals(deleteCommand, value)) {
					return;
				}

				var oldValue = DeleteCommand;
				deleteCommand = value;
				var newValue = DeleteCommand;
				OnPropertyChanged(nameof(DeleteCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<IAufgabeItem> ShareCommand {
			get => shareCommand;
			private set {
				if (Equals(shareCommand, value)) {
					return;
				}

				var oldValue = ShareCommand;
				shareCommand = value;
				var newValue = ShareCommand;
				OnPropertyChanged(nameof(ShareCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<IAufgabeItem> DoneCommand {
			get => doneCommand;
			private set {
				if (Equals(doneCommand, value)) {
					return;
				}

				var oldValue = DoneCommand;
				doneCommand = value;
				var newValue = DoneCommand;
				OnPropertyChanged(nameof(DoneCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<int> AddTaskCommand {
			get => addTaskCommand;
			private set {
				if (Equals(addTaskCommand, value)) {
					return;
				}

				var oldValue = AddTaskCommand;
				addTaskCommand = value;
				var newValue = AddTaskCommand;
				OnPropertyChanged(nameof(AddTaskCommand), oldValue, newValue);
			}
		}

		public DefaultCommand DeleteAllDoneCommand {
			get => deleteAllDoneCommand;
			private set {
				if (Equals(deleteAllDoneCommand, value)) {
					return;
				}

				var oldValue = DeleteAllDoneCommand;
				deleteAllDoneCommand = value;
				var newValue = DeleteAllDoneCommand;
				OnPropertyChanged(nameof(DeleteAllDoneCommand), oldValue, newValue);
			}
		}

		public DefaultCommand SaveOnChangeCommand {
			get => saveOnChangeCommand;
			private set {
				if (Equals(saveOnChangeCommand, value)) {
					return;
				}

				var oldValue = SaveOnChangeCommand;
				saveOnChangeCommand = value;
				var newValue = SaveOnChangeCommand;
				OnPropertyChanged(nameof(SaveOnChangeCommand), oldValue, newValue);
			}
		}

		public AufgabenViewModel(AufgabenController controller, AufgabenGruppenController aufgabenGruppeController, Lazy<IUserCommunicator> userCommunicator, IGBZugriffsrecht zugriffsrecht, IWaitController waitController, IFirmaSelection firma) : 
			base(controller, null, userCommunicator, zugriffsrecht, waitController, firma) {
			this.aufgabenGruppeController = aufgabenGruppeController;
			// Done and delete are enabled by the save and delete permissions, and their actions
			// run through Execute so an immediate save can follow.
			DoneCommand = new DefaultCommand<IAufgabeItem>(i => Execute(controller.MakeTaskDone, i), _ => IsSpeichernErlaubt());
			DeleteCommand = new DefaultCommand<IAufgabeItem>(i => Execute(item => DeleteTask(item, controller), i), _ => IsLöschenErlaubt());
			// Open-link and share are built without a can-execute condition and without going
			// through Execute.
			OpenLinkCommand = new DefaultCommand<IAufgabeItem>(controller.OpenLink);
			DeleteAllDoneCommand = new DefaultCommand((i) => Execute(() => DeleteAllTasksFromDoneGroup(controller)), _ => IsLöschenErlaubt());
			ShareCommand = new DefaultCommand<IAufgabeItem>(controller.Share);
			// The parameter is the target group id; because this bypasses Execute, adding a task
			// triggers no save even with SofortSpeichern set.
			AddTaskCommand = new DefaultCommand<int>(controller.AddTask, _ => IsNeuErlaubt());
            // Its can-execute condition is SofortSpeichern, so this is the switch between saving
            // each change and saving later.
            SaveOnChangeCommand = new DefaultCommand((_) => Command.Execute(SaveCommand, null), (_) => SofortSpeichern);
		}

		/// <summary>
		/// Runs the action, then fires SaveOnChangeCommand; the generic overload does the same for
		/// actions taking one argument.
		/// </summary>
		private void Execute(Action method) {
			method();
            Command.Execute(SaveOnChangeCommand, null);
		}

		private void Execute<T>(Action<T> method, T value) {
			method(value);
            Command.Execute(SaveOnChangeCommand, null);
		}

		private void DeleteTask(IAufgabeItem item, AufgabenController controller) {
			// AskForDeleteItem returns false without asking when deleting is not allowed, so
			// nothing is removed.
			if (AskForDeleteItem(item)) {
				controller.DeleteTask(item);
			}
		}

		private void DeleteAllTasksFromDoneGroup(AufgabenController controller) {
			if (AskForDeleteAllItemsInAGroup()) {
				controller.DeleteAllTaskFromDoneGroup();
			}
		}

		private bool AskForDeleteItem(IAufgabeItem aufgabeItem) {
			if (!IsLöschenErlaubt()) {
				return false;
			}

			return userCommunicator.Value.Question("Aufgaben", "Soll die Aufgabe gelöscht werden?", true);
		}

		/// <summary>
		/// Unlike AskForDeleteItem, this does not check the delete permission itself;
		/// DeleteAllDoneCommand's can-execute condition covers that.
		/// </summary>
		private bool AskForDeleteAllItemsInAGroup() {
			return userCommunicator.Value.Question("Aufgaben", "Sollen alle Aufgaben der Gruppe gelöscht werden?", true);
		}

		protected override void Load() {
			aufgabenGruppeController.Load();
			// Setting null first makes the Gruppen setter raise a change even when the controller
			// returns the same list instance, since BindingList compares by reference.
			Gruppen = null;
			Gruppen = aufgabenGruppeController.Items;
			// Groups are in place before the base load runs.
			base.Load();
		}
	}
}
