/*
 * Holds the Auftrag being edited and the view state: project view, summary view and selected Ids.
 * It also serves as the IIdSelections from which query builders read the selection mode and Ids.
 * Setters ignore unchanged values and then raise PropertyChanged for the computed properties that
 * depend on them, so bindings refresh values such as IsAuftragNeu and SelectionMode. Auftragsart
 * lookups are delegated to the AuftragController.
 */
using System.ComponentModel;
using System.Diagnostics;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using JetBrains.Annotations;

namespace VELVORA.GEObüro.Auftrag
{
    public class AuftragViewModel : IIdSelections, INotifyPropertyChanged
    {
        private readonly AuftragController auftragController;
        private Models.Auftrag auftrag;
        private string selectedProjektName;
        private bool zusammenfassungsAnsichtActive;
        private int[] ids;

        [UsedImplicitly]
        public AuftragViewModel(AuftragController auftragController)
        {
            this.auftragController = auftragController;
            // The command can run only for a new Auftrag that has an Auftragsart. Both conditions
            // are evaluated on every CanExecute query.
            SetBetreffToAuftragsartnameCommand = new DefaultCommand(
                _ => this.auftragController.SetBetreffToAuftragsartName(Auftrag),
                _ => IsAuftragNeu && ExistAuftragsart
            );
        }

        public Models.Auftrag Auftrag
        {
            get => auftrag;
            set
            {
                // Uses the Equals of Models.Auftrag, so a value that compares equal is not stored
                // and raises nothing.
                if (Equals(auftrag, value)) return;
                auftrag = value;
                // Dependent properties are notified before Auftrag itself. A binding that then
                // reads AuftragsartName causes a fresh lookup in the controller.
                OnPropertyChanged(nameof(AuftragsartName));
                OnPropertyChanged(nameof(IsAuftragNeu));
                OnPropertyChanged(nameof(ExistAuftragsart));
                OnPropertyChanged(nameof(Auftrag));
            }
        }

        public string AuftragsartName => auftragController.GetAuftragsartNameOrEmpty(Auftrag);

        public string SelectedProjektName
        {
            get => selectedProjektName;
            set
            {
                // Null means no project is selected. The comparison is ordinal, so a change only
                // in letter case still counts as a change.
                if (string.Equals(selectedProjektName, value, System.StringComparison.Ordinal)) return;
                selectedProjektName = value;
                OnPropertyChanged(nameof(IsProjektAnsichtActive));
                OnPropertyChanged(nameof(IsAuftragNeu));
                OnPropertyChanged(nameof(SelectionMode));
                OnPropertyChanged(nameof(SelectedProjektName));
            }
        }

        public bool IsProjektAnsichtActive => SelectedProjektName != null;

        /// <summary>
        /// An Id of -1 marks an unsaved Auftrag. While the project view is active, nothing counts
        /// as new.
        /// </summary>
        public bool IsAuftragNeu => !IsProjektAnsichtActive && (Auftrag == null || Auftrag.Id == -1);

        public bool ExistAuftragsart => auftragController.ExistAuftragsart(Auftrag);

        public bool IsZusammenfassungsAnsichtActive
        {
            get => zusammenfassungsAnsichtActive;
            set
            {
                if (zusammenfassungsAnsichtActive == value) return;
                zusammenfassungsAnsichtActive = value;
                OnPropertyChanged(nameof(SelectionMode));
                OnPropertyChanged(nameof(IsZusammenfassungsAnsichtActive));
            }
        }

        public DefaultCommand SetBetreffToAuftragsartnameCommand { get; }

        /// <summary>
        /// Computed on every read. Its notifications come from the setters of SelectedProjektName
        /// and IsZusammenfassungsAnsichtActive.
        /// </summary>
        public SelectionType SelectionMode => GetSelectionType();

        public int[] Ids
        {
            get => ids;
            set
            {
                // Arrays are compared by reference here, so assigning a new array with the same
                // contents still raises Ids.
                if (Equals(ids, value)) return;
                ids = value;
                OnPropertyChanged(nameof(Ids));
            }
        }

        public string FkColumnName => "#Auftrag";

        private SelectionType GetSelectionType()
        {
            // The project view wins over the summary view. For example, with both active the mode
            // is Projekt.
            if (IsProjektAnsichtActive) return SelectionType.Projekt;
            if (IsZusammenfassungsAnsichtActive) return SelectionType.Zusammenfassung;
            return SelectionType.Detail;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        [DebuggerStepThrough]
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        private void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
