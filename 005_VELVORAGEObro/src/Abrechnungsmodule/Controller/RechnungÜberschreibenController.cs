/*
 * Drives a dialog for choosing an existing invoice to overwrite. The invoice list loads lazily
 * from the repository on first access and preselects the entry whose number matches the one looked
 * up for the given invoice ID. Selecting an invoice marks only that entry via Auswahl and turns
 * Überschreiben on. Accept then runs a chain of checks and a confirmation question, raising
 * OperationCanceledException on any refusal. GetRechnungsNummerZumÜberschreiben returns the chosen
 * number afterwards, and property changes are raised for data binding.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using VELVORA.GEObüro.ML;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Controller
{
    public class RechnungÜberschreibenController : INotifyPropertyChanged
    {
        private readonly IUserCommunicator communicator;
        private readonly ÜberschreibbareRechnungenRepository repository;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null until DataSource is first read; Load fills it.
        /// </summary>
        private List<IÜberschreibbareRechnung> dataSource = null;
        public List<IÜberschreibbareRechnung> DataSource
        {
            get
            {
                // Any first access triggers the repository query, including reads from
                // OnSelectedRechnungChanged and ExistsRechnungen.
                if (dataSource == null)
                {
                    Load();
                }
                return dataSource;
            }
        }

        /// <summary>
        /// Looked up once in the constructor and compared against each entry's Nummer as text to
        /// preselect an entry.
        /// </summary>
        private readonly string originalRechnungsnummer;

        private IÜberschreibbareRechnung selectedRechnung;
        public IÜberschreibbareRechnung SelectedRechnung
        {
            get { return selectedRechnung; }
            set
            {
                // Ignores setting the same item again, so the Auswahl reset and the change
                // notification are not repeated.
                if (Equals(selectedRechnung, value))
                    return;

                selectedRechnung = value;
                OnSelectedRechnungChanged();
                OnPropertyChanged(nameof(SelectedRechnung));
            }
        }

        private bool überschreiben = false;
        public bool Überschreiben
        {
            get { return überschreiben; }
            set
            {
                if (überschreiben == value)
                    return;

                überschreiben = value;
                OnPropertyChanged(nameof(Überschreiben));
            }
        }

        public RechnungÜberschreibenController(IUserCommunicator userCommunicator, ÜberschreibbareRechnungenRepository repository, int? rechnungsId)
        {
            // The nullable ID is passed straight to the repository lookup before the fields are
            // assigned.
            originalRechnungsnummer = repository.GetRechnNrFor(rechnungsId);
            this.communicator = userCommunicator;
            this.repository = repository;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnSelectedRechnungChanged()
        {
            // Clears every entry first, so at most one entry is marked afterwards.
            DataSource.ForEach(o => { o.Auswahl = false; });
            // A null selection turns overwriting off; the Überschreiben setter raises its own
            // change event.
            Überschreiben = SelectedRechnung != null;
            if (Überschreiben)
            {
                SelectedRechnung.Auswahl = true;
            }
        }

        private void Load()
        {
            repository.Load();
            // dataSource is assigned before SelectedRechnung is set, so the setter's DataSource
            // access sees the filled list and does not call Load again.
            dataSource = repository.ToBindingList().ToList();
            // If no entry matches, the selection stays null and nothing changes.
            SelectedRechnung = DataSource.FirstOrDefault(o => o.Nummer.ToString() == originalRechnungsnummer);
        }

        /// <summary>
        /// Does nothing when overwriting is off; otherwise Verify either returns after a yes answer
        /// or throws OperationCanceledException to the caller.
        /// </summary>
        public void Accept()
        {
            if (Überschreiben)
            {
                Verify();
            }
        }

        /// <summary>
        /// Checks run in order: a selection exists, the invoice is not locked, and no user has the
        /// document open. Each failure informs the user and throws OperationCanceledException, as
        /// does a no to the final question.
        /// </summary>
        private void Verify()
        {
            if (SelectedRechnung == null)
            {
                communicator.Info(ml.ml_string(4647, "Rechnung überschreiben"), "Bitte wählen Sie eine zu überschreibende Rechnung aus.");
                throw new System.OperationCanceledException();
            }

            if (SelectedRechnung.Gesperrt)
            {
                var result = string.Format(ml.ml_string(2086, "Eine Rechnung dieses Ansatzes wurde bereits bezahlt oder über das Rechnungsbuch ausgewertet."), SelectedRechnung.Nummer);
                communicator.Info(ml.ml_string(4647, "Rechnung überschreiben"), result);
                throw new System.OperationCanceledException();
            }

            if (!string.IsNullOrEmpty(SelectedRechnung.DokumentMonitorBenutzername))
            {
                var message = "Das Rechnungsdokument wird derzeit vom Benutzer '" + SelectedRechnung.DokumentMonitorBenutzername + "' bearbeitet.\r\n"
                    + "Sie können die Rechnung erst überschreiben, wenn der Benutzer die Bearbeitung beendet hat oder die Bearbeitung abgebrochen wurde.";
                communicator.Info(ml.ml_string(4647, "Rechnung überschreiben"), message);
                throw new System.OperationCanceledException();
            }

            var text = string.Format(ml.ml_string(2133, "Soll die Rechnung {0} überschrieben werden?"), SelectedRechnung.Nummer);
            if (communicator.Question(ml.ml_string(4647, "Rechnung überschreiben"), text, true))
                return;

            throw new System.OperationCanceledException();
        }

        public string GetRechnungsNummerZumÜberschreiben()
        {
            // Null means no invoice is to be overwritten.
            if (!Überschreiben || SelectedRechnung == null)
                return null;

            return SelectedRechnung.Nummer.ToString();
        }

        public bool ExistsRechnungen()
        {
            // Reading DataSource loads the list on the first call.
            return DataSource.Count > 0;
        }
    }
}
