/*
 * Sits between the hours-sheet view model and its data. Monthly figures come from the
 * StundennachweisRepository held as the base Repository, employee details from the
 * MitarbeiterRepository, and the list of active employee ids from IAktiveMitarbeiter.
 * SetMitarbeiterParameter gives the repository the employee, the month start and the
 * evaluated-until date, and the Get… figure methods, which take no arguments, then read from that
 * repository. When the repository announces a new DataSourceÜbersicht, the controller copies it
 * into its own property and raises PropertyChanged for listeners such as the view model.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Stundennachweis.Dal;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Bl
{
    public class StundennachweisController : DefaultController
    {
        private readonly MitarbeiterRepository mitarbeiterRepository;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IAktiveMitarbeiter aktiveMitarbeiter;
        /// <summary>
        /// Casts the base Repository on every access, so the controller works only when it was
        /// built with a StundennachweisRepository.
        /// </summary>
        private StundennachweisRepository stundennachweisMasterRepository => (StundennachweisRepository)Repository;
        public object DataSourceÜbersicht
        { 
            get 
            { 
                return dataSourceÜbersicht;
            } 
            private set 
            {
                // Equal values return early, so listeners are not told of a change that did not
                // happen.
                if (Object.Equals(dataSourceÜbersicht, value)) return;

                dataSourceÜbersicht = value;
                OnPropertyChanged(nameof(DataSourceÜbersicht));
            }
        }
        private object dataSourceÜbersicht;

        public StundennachweisController(StundennachweisRepository repository, MitarbeiterRepository mitarbeiterRepository, Lazy<IReportGenerator> reportGenerator, Lazy<IUserCommunicator> userCommunicator, IAktiveMitarbeiter aktiveMitarbeiter) 
            : base(repository, reportGenerator)
        {
            this.aktiveMitarbeiter = aktiveMitarbeiter;
            this.mitarbeiterRepository = mitarbeiterRepository;
            this.userCommunicator = userCommunicator;

            RegisterForDataSourceChanged();
        }

        private void RegisterForDataSourceChanged()
        {
            // Only the DataSourceÜbersicht change is passed on; other repository property changes
            // are ignored here.
            stundennachweisMasterRepository.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(StundennachweisRepository.DataSourceÜbersicht))
                {
                    DataSourceÜbersicht = stundennachweisMasterRepository.DataSourceÜbersicht;
                }
            };
        }

        public void SetMitarbeiterParameter(int mitarbeiterId, DateTime firstDayOfMonth)
        {
            // The evaluated-until date is looked up first, so the repository gets the employee,
            // the month start and that date in one call.
            var ausgewertetBis = GetMitarbeiterAusgewertetBis(mitarbeiterId);
            stundennachweisMasterRepository.SetMitarbeiterIdAndDate(mitarbeiterId, firstDayOfMonth, ausgewertetBis);
        }
        /// <summary>
        /// Each figure is returned as the string the repository produces; callers that need a
        /// number must parse it.
        /// </summary>
        public string GetStunden()
        {
            return stundennachweisMasterRepository.GetStunden();
        }
        public string GetSollStunden()
        {
            return stundennachweisMasterRepository.GetSollStundenOfMonth();
        }
        public string GetMehrMinderStunden()
        {
            return stundennachweisMasterRepository.GetMehrMinderStundenForCompleteMonth();
        }
        public string GetMehrMinderStundenBisJetzt()
        {
            return stundennachweisMasterRepository.GetMehrMinderStundenUntilNow();
        }
        public string GetÜberstundensaldo()
        {
            return stundennachweisMasterRepository.GetÜberstundensaldo();
        }
        public string GetMitarbeiterName(int mitarbeiterId)
        {
            return mitarbeiterRepository.GetMitarbeiterName(mitarbeiterId);
        }
        public int GetMitarbeiterPersonalNr(int mitarbeiterId)
        {
            return mitarbeiterRepository.GetMitarbeiterPersonalNr(mitarbeiterId);
        }
        public float GetMitarbeiterÜberstundensaldo(int mitarbeiterId)
        {
            return mitarbeiterRepository.GetÜberstundensaldo(mitarbeiterId);
        }
        public DateTime? GetMitarbeiterAusgewertetBis(int mitarbeiterId)
        {
             return mitarbeiterRepository.GetAusgewertetBis(mitarbeiterId);
        }

        public int[] GetAllMitarbeiterIds()
        {
            var ids = aktiveMitarbeiter.GetAllAktiveMitarbeiterIds();
            return ids;
        }

        /// <summary>
        /// The communicator is created on first use through Lazy, and the call returns the user's
        /// yes or no to creating the sheet for all employees.
        /// </summary>
        public bool AskForPrintAllUserConfirmation()
        {
            return userCommunicator.Value.Question("Alle Mitarbeiter erzeugen", "Soll der Stundennachweis für alle Mitarbeiter erzeugt werden?");
        }
    }
}
