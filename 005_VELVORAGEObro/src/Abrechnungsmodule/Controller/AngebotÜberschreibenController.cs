using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Controller
{
    /// <summary>
    /// Lets the user pick an existing offer of the job to overwrite instead of numbering a new one.
    /// Nothing is preselected; an offer chosen is confirmed before it is accepted.
    /// </summary>
    public class AngebotÜberschreibenController : INotifyPropertyChanged
    {
        private readonly IUserCommunicator communicator;
        private readonly AngeboteRepository repository;

        public event PropertyChangedEventHandler PropertyChanged;

        private List<IAngebot> dataSource = null;
        /// <summary>
        /// Loads on first access.
        /// </summary>
        public List<IAngebot> DataSource
        {
            get
            {
                if (dataSource == null)
                {
                    repository.Load();
                    dataSource = repository.ToBindingList().ToList();
                }
                return dataSource;
            }
        }

        private IAngebot selectedAngebot;
        public IAngebot SelectedAngebot
        {
            get { return selectedAngebot; }
            set
            {
                if (Equals(selectedAngebot, value))
                    return;

                selectedAngebot = value;
                OnSelectedAngebotChanged();
                OnPropertyChanged(nameof(SelectedAngebot));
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

        public AngebotÜberschreibenController(IUserCommunicator userCommunicator, AngeboteRepository repository)
        {
            this.communicator = userCommunicator;
            this.repository = repository;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void OnSelectedAngebotChanged()
        {
            // At most one offer is marked; choosing one turns overwriting on.
            DataSource.ForEach(o => { o.Auswahl = false; });
            Überschreiben = SelectedAngebot != null;
            if (Überschreiben)
            {
                SelectedAngebot.Auswahl = true;
            }
        }

        /// <summary>
        /// Does nothing unless Überschreiben is set; a missing choice or a refused question throws
        /// OperationCanceledException, which keeps the dialog open.
        /// </summary>
        public void Accept()
        {
            if (!Überschreiben)
                return;

            if (SelectedAngebot == null)
            {
                communicator.Info("Angebot überschreiben", "Bitte wählen Sie ein zu überschreibendes Angebot aus.");
                throw new System.OperationCanceledException();
            }

            var text = string.Format("Soll das Angebot {0} überschrieben werden?", SelectedAngebot.Nummer);
            if (!communicator.Question("Angebot überschreiben", text, true))
                throw new System.OperationCanceledException();
        }

        /// <summary>
        /// The number of the offer to overwrite; null when a new offer is to be written.
        /// </summary>
        public string GetRechnungsNummerZumÜberschreiben()
        {
            if (!Überschreiben || SelectedAngebot == null)
                return null;

            return SelectedAngebot.Nummer.ToString();
        }

        public bool ExistsAngebote()
        {
            return DataSource.Count > 0;
        }
    }
}
