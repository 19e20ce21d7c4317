using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using JetBrains.Annotations;
using PropertyChanged;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace VELVORA.Core.BL
{
    /// <summary>
    /// Der Controller besteht aus:<br/>
    /// - der Datenbank/Tabelle (<see cref="IDataRow"/>)<br/>
    /// - einer Abfrage <see cref="BaseQuery.Fill(string, object)"/> der Daten <br/>
    /// - dem Datensatz <see cref="StandardData"/> der Tabelle <br/>
    /// - der Darstellung (Maske, Bericht, etc.)
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class DefaultController : IDefaultController, INotifyPropertyChanged
    {
        /// <summary>
        /// Tracks the update state read by IsUpdating. Load and Save open it before their work and
        /// close it in their finally blocks.
        /// </summary>
        protected readonly UpdateController update = new UpdateController();
        /// <summary>
        /// When true, Saving handlers run inside the save transaction, so their database work is
        /// rolled back with the rest. When false, they run before the transaction is created.
        /// </summary>
        protected bool callSavingInTransaction = true;

        public event EventHandler Loaded;
        public event EventHandler Loading;
        public event EventHandler Saved;
        public event CancelEventHandler Saving;

        private object _dataSource;

        /// <summary>
        /// Die Datenquelle.
        /// z.B. Zeile einer DataTable, BindingList, etc.
        /// </summary>
        [NotNull]
        public object DataSource
        {
            get => _dataSource;
            private set
            {
                if (Equals(_dataSource, value))
                {
                    return;
                }
                _dataSource = value;
            }
        }

        private IVerifier _verifier;

        /// <summary>
        /// Die Prüfkomponente.
        /// <remarks>
        /// Ist der InputVerifier nicht gesetzt, werden trotzdem InputMask.Verify-Methoden ausgeführt (siehe da).
        /// </remarks>
        /// </summary>
        public IVerifier Verifier
        {
            get => _verifier;
            set
            {
                if (Equals(_verifier, value))
                {
                    return;
                }
                _verifier = value;
            }
        }

        /// <summary>
        /// Der Datenzugriff.
        /// </summary>
        public IBaseRepository Repository { get; }

        private Lazy<IReportGenerator> _reportGenerator;
        public Lazy<IReportGenerator> ReportGenerator
        {
            get => _reportGenerator;
            set
            {
                if (Equals(_reportGenerator, value))
                {
                    return;
                }
                _reportGenerator = value;
            }
        }

        public DefaultController([NotNull] IBaseRepository repository, Lazy<IReportGenerator> reportGenerator = null)
        {
            // Subscribes before Repository is assigned. A repository that does not implement
            // INotifyPropertyChanged, including null, fails the type test and raises
            // ArgumentException.
            RegisterForDataSourceChanged(repository);
            Repository = repository;
            ReportGenerator = reportGenerator;
        }

        private void RegisterForDataSourceChanged(IBaseRepository repository)
        {
            if (!(repository is INotifyPropertyChanged notifyChanged))
            {
                throw new ArgumentException("Das Repository muss INotifyPropertyChanged implemenmtieren");
            }
            notifyChanged.PropertyChanged += Repository_Notify_PropertyChanged;
        }

        private void Repository_Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IBaseRepository.DataSource))
            {
                // DataSource is only assigned here, so it follows the repository from the
                // repository's first DataSource change notification on.
                SetDataSource();
            }
        }

        protected virtual void SetDataSource()
        {
            DataSource = GetDataSource();
        }

        protected virtual object GetDataSource()
        {
            return Repository.DataSource;
        }

        public virtual bool HasChanges()
        {
            return Repository.HasChanges();
        }

        public virtual bool HasErrors()
        {
            return Repository.HasErrors();
        }

        public bool IsUpdating
        {
            get { return update.IsUpdating(); }
        }

        /// <summary>
        /// Ruft die Repository.Load auf.<br/>
        /// Falls es Fehler gibt, wird Load wird nicht ausgeführt.
        /// </summary>
        public void Load()
        {
            // With pending errors, Load returns early and raises neither Loading nor Loaded.
            if (HasErrors())
            {
                return;
            }

            try
            {
                // The update starts before Loading is raised, so Loading handlers already see
                // IsUpdating as true.
                update.BeginUpdate();
                OnLoading();

                Repository.Load();
            }
            finally
            {
                // The update ends before Loaded is raised. Loaded is raised even when OnLoading or
                // Repository.Load throws.
                update.EndUpdate();
                OnLoaded();
            }
        }

        public virtual void VerifyInputs()
        {
            Verifier?.Verify();
        }

        /// <summary>
        /// Ruft die Repository.Save auf.<br/>
        /// Vorher wird noch <see cref="OnSaving"/> ausgeführt.<br/>
        /// Falls Repository.HasErrors nach dem Speichern <c>true</c> ist, wird eine <see cref="ApplicationException"/> geworfen.
        /// </summary>
        public void Save()
        {
            // Clears old errors first, so the HasErrors check after saving only reports errors
            // from this save.
            ResetErrors();

            try
            {
                update.BeginUpdate();

                // Wollen wir OnSaving in einer Transaktion aufzurufen (standardmässig) 
                bool isSave = false;
                if (!callSavingInTransaction)
                {
                    // Runs outside the transaction. Work done by a Saving handler here is not
                    // rolled back if the save fails.
                    isSave = OnSaving();
                }

                // legt eine neue Transaktion an und rollt sie zurück wenn Commit() nicht aufgerufen wird.
                using (IDbConnectorTransaction transaction = Repository.CreateTransaction())
                {
                    // legen wir integrierte Aktionen des Users in einer Transaktion (ausserhalb der Datenbankklasse) mit if im Griff
                    if (callSavingInTransaction)
                    {
                        isSave = OnSaving();
                    }
                    // A cancelled Saving skips only Repository.Save. AfterSave, the error check
                    // and Commit still run.
                    if (isSave)
                    {
                        Repository.Save();
                    }

                    // AfterSave runs inside the transaction and before the error check. Its writes
                    // are committed or rolled back together with the save.
                    AfterSave();

                    if (Repository.HasErrors())
                    {
                        // Throwing before Commit leaves the transaction uncommitted when the using
                        // block disposes it.
                        throw new ApplicationException("Beim Speichern sind Fehler aufgetreten; siehe Details in fehlerhafter Zeile");
                    }
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                // Gets every exception from the save, including the one thrown above and any
                // thrown by Saving or AfterSave handlers. The exception is then rethrown
                // unchanged.
                OnSaveCanceled(e);
                throw;
            }
            finally
            {
                // EndUpdate runs first, so Saved handlers see IsUpdating as false. Saved is raised
                // after failures and cancellations as well.
                update.EndUpdate();
                OnSaved();
            }
        }

        /// <summary>
        /// Detach all rows or reset entity states in an exception on save.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnSaveCanceled(Exception e)
        {

        }

        /// <summary>
        /// Do something after save - e.g. save XML File.
        /// </summary>
        /// <remarks>
        /// Called before Repository.HasErrors() in <see cref="Save"/>
        /// </remarks>
        protected virtual void AfterSave()
        {

        }

        /// <summary>
        /// Löst das Ereignis <see cref="Loaded"/> aus.
        /// </summary>
        protected virtual void OnLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereignis <see cref="Loading"/> aus.
        /// </summary>
        protected virtual void OnLoading()
        {
            Loading?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das Ereignis <see cref="Saved"/> aus.
        /// </summary>
        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Löst das <see cref="Saving"/> Ereignis aus.
        /// </summary>
        protected virtual bool OnSaving()
        {
            var arg = new CancelEventArgs();
            Saving?.Invoke(this, arg);

            // A single handler setting Cancel vetoes the save. With no handlers attached, the save
            // goes ahead.
            return !arg.Cancel;
        }

        public void CreateReport(bool createDruckItem)
        {
            // The generator is created on the first report only. Without a ReportGenerator,
            // nothing happens.
            ReportGenerator?.Value.Generate(createDruckItem);
        }

        public void ResetErrors()
        {
            Repository.ResetErrors();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
