/*
 * Manages "Favoritenliste" labels and the article entries assigned to them, on top of the generic
 * ItemController list logic. The UI drives it through the DefaultCommand properties. Create,
 * rename and remove go through the repository and then raise ArtikelLabelChanged. Changing LabelId
 * points the repository at that label and reloads the items. Adding articles attaches new entries
 * for the current LabelId and saves, and OnSaved reloads so Items reflects the stored state.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.BL
{
    public class ArtikelLabelController : ItemController<DAL.ArtikelstammLabel, IArtikelstammLabel, int>, IArtikelLabelController
    {
        /// <summary>
        /// Kept with its specific interface for the label operations (create, rename, remove, name
        /// lookup) that the base ItemController does not expose.
        /// </summary>
        private readonly IArtikelstammLabelRepository repository;
        /// <summary>
        /// A factory: every dialog below calls Create() to obtain a communicator instead of holding
        /// one.
        /// </summary>
        private readonly IServiceCreator<IUserCommunicator> user;

        #region Events

        public event EventHandler ArtikelLabelChanged;
        /// <summary>
        /// Raised only by AddAllArtikelToAnsatzCommand. The controller does no further work for it,
        /// so subscribers carry out the action.
        /// </summary>
        public event EventHandler AddAllArtikelToAnsatz;

        #endregion Events

        #region Properties

        private int? _LabelId;
        /// <summary>
        /// Assigning the current value again does nothing. A new value, null included, runs
        /// OnLabelIdChanged first and only then raises PropertyChanged.
        /// </summary>
        public int? LabelId
        {
            get => _LabelId;

            set
            {
                if (Equals(_LabelId, value))
                    return;

                _LabelId = value;
                OnLabelIdChanged();
                OnPropertyChanged(() => LabelId);
            }
        }

        private DefaultCommand _AddToLabelCommand;

        public DefaultCommand AddToLabelCommand
        {
            get => _AddToLabelCommand;

            private set
            {
                if (Equals(_AddToLabelCommand, value))
                    return;

                _AddToLabelCommand = value;
                OnPropertyChanged(() => AddToLabelCommand);
            }
        }

        private DefaultCommand _AddToNewLabelCommand;

        public DefaultCommand AddToNewLabelCommand
        {
            get => _AddToNewLabelCommand;

            private set
            {
                if (Equals(_AddToNewLabelCommand, value))
                    return;

                _AddToNewLabelCommand = value;
                OnPropertyChanged(() => AddToNewLabelCommand);
            }
        }

        private DefaultCommand _AddNewLabelCommand;

        public DefaultCommand AddNewLabelCommand
        {
            get => _AddNewLabelCommand;

            private set
            {
                if (Equals(_AddNewLabelCommand, value))
                    return;

                _AddNewLabelCommand = value;
                OnPropertyChanged(() => AddNewLabelCommand);
            }
        }

        private DefaultCommand _RemoveLabelCommand;

        public DefaultCommand RemoveLabelCommand
        {
            get => _RemoveLabelCommand;

            private set
            {
                if (Equals(_RemoveLabelCommand, value))
                    return;

                _RemoveLabelCommand = value;
                OnPropertyChanged(() => RemoveLabelCommand);
            }
        }

        private DefaultCommand _RenameLabelCommand;

        public DefaultCommand RenameLabelCommand
        {
            get => _RenameLabelCommand;

            private set
            {
                if (Equals(_RenameLabelCommand, value))
                    return;

                _RenameLabelCommand = value;
                OnPropertyChanged(() => RenameLabelCommand);
            }
        }

        private DefaultCommand _AddAllArtikelToAnsatzCommand;

        public DefaultCommand AddAllArtikelToAnsatzCommand
        {
            get => _AddAllArtikelToAnsatzCommand;

            private set
            {
                if (Equals(_AddAllArtikelToAnsatzCommand, value))
                    return;

                _AddAllArtikelToAnsatzCommand = value;
                OnPropertyChanged(() => AddAllArtikelToAnsatzCommand);
            }
        }

        #endregion Properties

        public ArtikelLabelController(IArtikelstammLabelRepository repository, IServiceCreator<IUserCommunicator> user)

            : base(repository)
        {
            this.repository = repository;
            this.user = user;
            // The two add commands can execute only when the parameter is an int[] of article ids.
            // Remove and rename require a selected LabelId, and OnLabelIdChanged re-evaluates
            // those two whenever it changes.
            this.AddToLabelCommand = new DefaultCommand((ids) => AddToLabel((int[])ids), (ids) => ids is int[]);
            this.AddToNewLabelCommand = new DefaultCommand((ids) => AddToNewLabel((int[])ids), (ids) => ids is int[]);
            this.AddNewLabelCommand = new DefaultCommand((o) => AddNewLabel());
            this.RemoveLabelCommand = new DefaultCommand((o) => RemoveLabel(), (o) => LabelId != null);
            this.RenameLabelCommand = new DefaultCommand((o) => RenameLabel(), (o) => LabelId != null);
            this.AddAllArtikelToAnsatzCommand = new DefaultCommand((o) => { AddAllArtikelToAnsatz?.Invoke(this, EventArgs.Empty); });
        }

        /// <summary>
        /// Uses LabelId.Value without a null check, relying on the command's CanExecute guard.
        /// After deletion, setting LabelId to null reloads an empty selection and disables remove
        /// and rename before listeners are notified.
        /// </summary>
        private void RemoveLabel()
        {
            if (user.Create().Question("Favoriten", "Soll die gewählte Favoritenliste und deren Leistungs-Verknüpfungen wirklich gelöscht werden?"))
            {
                repository.RemoveLabel(LabelId.Value);
                LabelId = null;
                ArtikelLabelChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RenameLabel()
        {
            String labelName = repository.GetLabelName(LabelId.Value);
            String name = user.Create().Input("Favoritenliste umbenennen", "Name:", labelName);

            // A null or empty input and an unchanged name both skip the repository call.
            if (!string.IsNullOrEmpty(name) && name != labelName)
            {
                try
                {
                    repository.RenameLabel(LabelId.Value, name);
                    ArtikelLabelChanged?.Invoke(this, EventArgs.Empty);
                }
                catch (OleDbException)
                {
                    user.Create().Warning("Favoritenliste umbenennen", $"Der Name '{name}' ist bereits vorhanden.");
                }
            }
        }

        /// <summary>
        /// Returns true only if a label was created. A null input skips creation, but an empty
        /// string is still passed to CreateNewLabel. ArtikelLabelChanged fires before LabelId is
        /// switched to the new id, and that switch loads the new label's entries.
        /// </summary>
        private bool AddNewLabel()
        {
            String name = user.Create().Input("Neue Favoritenliste", "Name:");
            if (name != null)
            {
                try
                {
                    int id = repository.CreateNewLabel(name);
                    ArtikelLabelChanged?.Invoke(this, EventArgs.Empty);
                    LabelId = id;
                    return true;
                }
                catch (OleDbException)
                {
                    user.Create().Warning("Neue Favoritenliste", $"Der Name '{name}' ist bereits vorhanden.");
                }
            }
            return false;
        }

        /// <summary>
        /// repository.Id is updated before Load() so that the reload works against the newly
        /// selected label. The CanExecute refresh keeps remove and rename in step with whether a
        /// label is selected.
        /// </summary>
        private void OnLabelIdChanged()
        {
            repository.Id = LabelId;
            Load();
            RemoveLabelCommand.RaiseCanExecuteChanged();
            RenameLabelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// AddNewLabel has already set LabelId to the new label, so the following AddToLabel
        /// attaches the ids there. A cancelled or failed creation adds nothing.
        /// </summary>
        private void AddToNewLabel(int[] ids)
        {
            if (AddNewLabel())
            {
                AddToLabel(ids);
            }
        }

        /// <summary>
        /// Adds new database entry for the given artikelstamm.
        /// </summary>
        /// <param name="artikelstammId">Id of the artikelstamm that should be added.</param>
        /// <param name="position">If position is bigger than 0, all subsequent will be increased by 1 to insert the element at an apropriate position.</param>
        public void AddToLabel(int artikelstammId, int position)
        {
            var rep = repository;
            // Only attaches the entry to the repository without saving. AddToLabel(int[]) saves
            // afterwards, MoveTo does not.
            var vertrieb = rep.CreateNew();
            vertrieb.ArtikelstammId = artikelstammId;
            vertrieb.ArtikelLabel = LabelId;
            rep.Attach(vertrieb, position);
        }

        /// <summary>
        /// Adds new database entries for the given artikelstamm.
        /// </summary>
        /// <param name="ids">Id collection of the artikelstamm that should be added.</param>
        private void AddToLabel(int[] ids)
        {
            foreach (int id in ids)
            {
                // -1 is not greater than zero, so no existing entries are shifted.
                AddToLabel(id, -1);
            }
            // One Save covers every entry attached in the loop, and OnSaved then reloads the list.
            Save();
        }

        /// <summary>
        /// Each moved entry is re-added at consecutive positions from newPosition, so two entries
        /// moved to 5 land at 5 and 6. The originals are then removed from Items. Nothing is saved
        /// here.
        /// </summary>
        public void MoveTo(IArtikelstammLabel[] artikelstammLabels, Int32 newPosition)
        {
            for (Int32 i = 0; i < artikelstammLabels.Length; i++)
            {
                this.AddToLabel(artikelstammLabels[i].ArtikelstammId, newPosition + i);
            }

            foreach (IArtikelstammLabel al in artikelstammLabels)
            {
                this.Items.Remove(al);
            }
        }

        /// <summary>
        /// Reloads after the base save handling, so Items holds the repository's current entries,
        /// including any positions shifted by Attach.
        /// </summary>
        protected override void OnSaved()
        {
            base.OnSaved();
            Load();
        }
    }
}
