/*
 * Combines the per-employee monthly evaluation (personal repository) and the stored balances
 * (Salden repository) behind one IDataTableRepository. Query, DataTable, key lookup and
 * transactions come from the personal repository. Loading, change tracking and error handling
 * cover both repositories, while saving touches only the Salden repository. The Saving, Loaded,
 * Saved and Initialized events of both children are re-raised as this object's own. Callers set
 * the period with SetStartEndeDates before Load, because both queries filter by those dates.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteMasterRepository : IDataTableRepository, INotifyPropertyChanged
    {
        private readonly PersonalmonatslisteSaldenRepository saldenRepository;
        private readonly PersonalmonatslisteRepository personalRepository;
        private readonly ILohnExport lohnExport;
        private DateTime startDate;
        private DateTime endDate;

        public PersonalmonatslisteMasterRepository(PersonalmonatslisteRepository personalRepository,
            PersonalmonatslisteSaldenRepository saldenRepository, ILohnExport lohnExport)
        {
            this.lohnExport = lohnExport;
            this.personalRepository = personalRepository;
            this.saldenRepository = saldenRepository;

            ForwardEvents();
        }

        private void ForwardEvents()
        {
            // Each child raises through its own subscription, so one Load of this object can
            // produce one Loaded event per child.
            personalRepository.Saving += (o, e) => Saving?.Invoke(o, e);
            personalRepository.Loaded += (o, e) => Loaded?.Invoke(o, e);
            personalRepository.Saved += (o, e) => Saved?.Invoke(o, e);
            personalRepository.Initialized += (o, e) => Initialized?.Invoke(o, e);

            saldenRepository.Saving += (o, e) => Saving?.Invoke(o, e);
            saldenRepository.Loaded += (o, e) => Loaded?.Invoke(o, e);
            saldenRepository.Saved += (o, e) => Saved?.Invoke(o, e);
            saldenRepository.Initialized += (o, e) => Initialized?.Invoke(o, e);
        }

        /// <summary>
        /// Query and DataTable are the personal repository's; the Salden table is reached only
        /// through DataSourceSalden.
        /// </summary>
        public ISelectQuery Query => personalRepository.Query;

        public DataTable DataTable => personalRepository.DataTable;

        public object DataSource { get; protected set; }
        
        public object DataSourceSalden { get; protected set; }

        public bool ReadUncommited
        {
            get => throw new NotImplementedException();
            set
            {
                if (ReadUncommited == value) return;
                throw new NotImplementedException();
            }
        }

        public event EventHandler<OleDbDataAdapterEventArgs> Saving;
        public event EventHandler Loaded;
        public event EventHandler Saved;
        public event EventHandler Initialized;

        public void MarkAllRowsDeleted()
        {
            personalRepository.MarkAllRowsDeleted();
            saldenRepository.MarkAllRowsDeleted();
        }

        /// <summary>
        /// DataSource and DataSourceSalden stay null while loading, and remain null if a child load
        /// throws.
        /// </summary>
        public void Load()
        {
            DataSource = null;
            DataSourceSalden = null;

            // The personal table must load first, because the Salden calculation looks up its rows
            // by ID in that table.
            LoadPersonalTable();
            LoadSaldenTable();

            DataSource = personalRepository.DataSource;
            DataSourceSalden = saldenRepository.DataSource;
        }

        private void LoadSaldenTable()
        {
            saldenRepository.Load();
            saldenRepository.CalculateSalden(personalRepository.DataTable);
        }

        private void LoadPersonalTable()
        {
            personalRepository.Load();
        }

        public bool HasChanges()
        {
            // Pending edits in either child count.
            return personalRepository.HasChanges() || saldenRepository.HasChanges();
        }

        public void RejectChanges()
        {
            DataSource = null;
            DataSourceSalden = null;

            // Unlike Load, this does not rerun CalculateSalden.
            personalRepository.RejectChanges();
            saldenRepository.RejectChanges();

            DataSource = personalRepository.DataSource;
            DataSourceSalden = saldenRepository.DataSource;
        }

        public bool HasErrors()
        {
            return personalRepository.HasErrors() || saldenRepository.HasErrors();
        }

        public void ResetErrors()
        {
            personalRepository.ResetErrors();
            saldenRepository.ResetErrors();
        }

        public void Save()
        {
            // Only the Salden repository writes here; changes to the personal table are not saved
            // by this method.
            saldenRepository.Save();
        }

        public int GetKeyIndexOf(string id)
        {
            return personalRepository.GetKeyIndexOf(id);
        }

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            // The dates are stored for ExportLohnDaten and passed to both child repositories,
            // which hand them to their queries.
            this.endDate = endDate;
            this.startDate = startDate;

            personalRepository.SetStartEndeDates(startDate, endDate);
            saldenRepository.SetStartEndeDates(startDate, endDate);
        }

        public DateTime GetStartDate()
        {
            return personalRepository.GetStartDate();
        }

        public DateTime[] GetGearbeiteteTage(int mitarbeiterId)
        {
            return personalRepository.GetGearbeiteteTage(mitarbeiterId);
        }

        public void ExportLohnDaten()
        {
            var vonDate = this.startDate;
            // The end date is exclusive, so the export covers startDate through the day before
            // endDate.
            var bisDate = this.endDate.AddDays(-1);

            lohnExport.DoExport(personalRepository.DataTable, vonDate, bisDate);
        }

        public IDbConnectorTransaction CreateTransaction()
        {
            return personalRepository.CreateTransaction();
        }
        
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
