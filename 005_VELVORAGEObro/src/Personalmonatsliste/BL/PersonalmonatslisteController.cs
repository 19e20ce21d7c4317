/*
 * Gives forms access to the Personalmonatsliste data layer. Each data call is passed on to the
 * master repository held by the base controller. The repository's Salden data source and the
 * evaluation start date are copied into properties that raise PropertyChanged. The constructor
 * subscribes to the repository's change notifications, so DataSourceSalden follows the repository
 * without callers setting it. StandVomDate changes only through SetStartDateToVomField.
 */
using System;
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Personalmonatsliste.DAL;

namespace VELVORA.GEObüro.Personalmonatsliste.BL
{
    public class PersonalmonatslisteController : DefaultController
    {
        private object dataSourceSalden;
        private DateTime standVomDate;

        /// <summary>
        /// The cast assumes Repository is the master repository handed to the constructor; with any
        /// other type it throws.
        /// </summary>
        private PersonalmonatslisteMasterRepository PersonalmonatslisteMasterRepository =>
            (PersonalmonatslisteMasterRepository)Repository;

        public object DataSourceSalden
        {
            get => dataSourceSalden;
            private set
            {
                // Equal values are skipped, so bound views get no redundant notification.
                if (Equals(dataSourceSalden, value)) return;
                dataSourceSalden = value;
                OnPropertyChanged(nameof(DataSourceSalden));
            }
        }

        public DateTime StandVomDate
        {
            get => standVomDate;
            private set
            {
                if (DateTime.Equals(standVomDate, value)) return;
                standVomDate = value;
                OnPropertyChanged(nameof(StandVomDate));
            }
        }

        public PersonalmonatslisteController(PersonalmonatslisteMasterRepository repository, Lazy<IReportGenerator> reportGenerator)
            : base(repository, reportGenerator)
        {
            RegisterMasterRepositoryForDataSourceChanged();
        }
        
        /// <summary>
        /// Reads the start date from the database on each call and raises PropertyChanged only if
        /// the date differs.
        /// </summary>
        public void SetStartDateToVomField()
        {
            var startDate = GetStartDate();
            StandVomDate = startDate;
        }

        private void RegisterMasterRepositoryForDataSourceChanged()
        {
            ((INotifyPropertyChanged)PersonalmonatslisteMasterRepository).PropertyChanged += Repository_Notify_PropertyChanged;
        }

        private void Repository_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this exact property name is handled; other repository property changes are
            // ignored.
            if (e.PropertyName == "DataSourceSalden")
            {
                DataSourceSalden = PersonalmonatslisteMasterRepository.DataSourceSalden;
            }
        }

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            PersonalmonatslisteMasterRepository.SetStartEndeDates(startDate, endDate);
        }

        public DateTime GetStartDate()
        {
            return PersonalmonatslisteMasterRepository.GetStartDate();
        }

        public DateTime[] GetGearbeiteteTage(int mitarbeiterId)
        {
            return PersonalmonatslisteMasterRepository.GetGearbeiteteTage(mitarbeiterId);
        }

        /// <summary>
        /// The export uses the period from the last SetStartEndeDates call.
        /// </summary>
        public void ExportLohnDaten()
        {
            PersonalmonatslisteMasterRepository.ExportLohnDaten();
        }
    }
}
