using System;
using System.CodeDom.Compiler;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using PropertyChanged;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class StundennachweisRepository : IDataTableRepository, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly IDbConnector connector;
        private readonly MitarbeiterSollStundenRepository sollstundenFromMitarbeiterRepository;
        private readonly StundenZuTätigkeitenOrAuftragRepository stundenZuAuftragOrTätigkeitOhneDIFF;
        private readonly TagesstammSollStundenRepository sollStundenFromTagestammRepository;
        private readonly IDataTableRepository auslagenZulagenRepository;
        private readonly IDataTableRepository stundenZuAuftragOrTätigkeitNurDIFF;
        private readonly ÜberstundensaldoRepository überstundensaldoRepository;
        private readonly NachtSonnFeiertagsarbeitRepository nachtSonnFeiertagsarbeitRepository;
        private readonly ÜbersichtRepository übersichtRepository;
        private int mitarbeiterId;
        private DateTime firstDayOfMonth;
        private readonly string numberFormat = "0.00";


        public StundennachweisRepository(IDbConnector connector,
            StundenZuTätigkeitenOrAuftragRepository stundenZuAuftragOrTätigkeitOhneDIFF,
            MitarbeiterSollStundenRepository sollstundenFromMitarbeiterRepository,
            TagesstammSollStundenRepository sollStundenFromTagestammRepository,
            IDataTableRepository auslagenZulagenRepository,
            IDataTableRepository stundenZuAuftragOrTätigkeitNurDIFF,
            ÜberstundensaldoRepository überstundensaldoRepository,
            NachtSonnFeiertagsarbeitRepository nachtSonnFeiertagsarbeitRepository,
            ÜbersichtRepository übersichtRepository)
        {
            this.übersichtRepository = übersichtRepository;
            this.nachtSonnFeiertagsarbeitRepository = nachtSonnFeiertagsarbeitRepository;
            this.überstundensaldoRepository = überstundensaldoRepository;
            this.stundenZuAuftragOrTätigkeitNurDIFF = stundenZuAuftragOrTätigkeitNurDIFF;
            this.auslagenZulagenRepository = auslagenZulagenRepository;
            this.sollStundenFromTagestammRepository = sollStundenFromTagestammRepository;
            this.stundenZuAuftragOrTätigkeitOhneDIFF = stundenZuAuftragOrTätigkeitOhneDIFF;
            this.sollstundenFromMitarbeiterRepository = sollstundenFromMitarbeiterRepository;
            this.connector = connector;
            ForwardEvents();
        }

        private void ForwardEvents()
        {
            stundenZuAuftragOrTätigkeitOhneDIFF.Saving += (o, e) => Saving?.Invoke(o, e);
            stundenZuAuftragOrTätigkeitOhneDIFF.Loaded += (o, e) => Loaded?.Invoke(o, e);
            stundenZuAuftragOrTätigkeitOhneDIFF.Saved += (o, e) => Saved?.Invoke(o, e);
            stundenZuAuftragOrTätigkeitOhneDIFF.Initialized += (o, e) => Initialized?.Invoke(o, e);

            übersichtRepository.Loaded += (o, e) => Loaded?.Invoke(o, e);
            übersichtRepository.Saved += (o, e) => Saved?.Invoke(o, e);
            übersichtRepository.Initialized += (o, e) => Initialized?.Invoke(o, e);
        }

        public void SetMitarbeiterIdAndDate(int mitarbeiterId, DateTime firstDayOfMonth,DateTime? ausgewertetBis)
        {
            this.mitarbeiterId = mitarbeiterId;
            this.firstDayOfMonth = firstDayOfMonth;
            sollStundenFromTagestammRepository.SetMitarbeiterIdAndDate(mitarbeiterId, firstDayOfMonth);
            sollstundenFromMitarbeiterRepository.SetMitarbeiterId(mitarbeiterId);
            stundenZuAuftragOrTätigkeitOhneDIFF.SetMitarbeiterIdAndDate(mitarbeiterId, firstDayOfMonth);
            nachtSonnFeiertagsarbeitRepository.SetMitarbeiterId(mitarbeiterId);
            übersichtRepository.SetFirstDayOfMonth(firstDayOfMonth);
            übersichtRepository.SetAusgewertetBis(ausgewertetBis);
        }



        public string GetStunden()
        {
            var stunden = stundenZuAuftragOrTätigkeitOhneDIFF.SumStunden();
            return FormatStunden(stunden);
        }

        private string FormatStunden(double stunden)
        {
            return stunden.ToString(numberFormat);
        }

        public string GetSollStundenOfMonth()
        {
            return FormatStunden(übersichtRepository.SollStundenOfMonth);
        }

        public string GetMehrMinderStundenForCompleteMonth() => FormatStunden(übersichtRepository.MehrMinderStundenForCompleteMonth);

        public string GetMehrMinderStundenUntilNow() => FormatStunden(übersichtRepository.MehrMinderStundenUntilNow);

        public string GetÜberstundensaldo()
        {
            var überstundensaldo = überstundensaldoRepository.GetÜberstundenSaldo(mitarbeiterId);
            return FormatStunden(überstundensaldo);
        }

        public ISelectQuery Query => stundenZuAuftragOrTätigkeitOhneDIFF.Query;

        public DataTable DataTable => stundenZuAuftragOrTätigkeitOhneDIFF.DataTable;

        public object DataSource => DataSourceDetails;

        public object DataSourceÜbersicht { get; protected set; }

        public object DataSourceDetails { get; protected set; }

        [PropertyChanged.DoNotNotify]
        public bool ReadUncommited
        {
            get => throw new NotSupportedException();
            set {if(ReadUncommited == value) return; throw new NotSupportedException(); }
        }


        #region events

        public event EventHandler<OleDbDataAdapterEventArgs> Saving;
        public event EventHandler Loaded;
        public event EventHandler Saved;
        public event EventHandler Initialized;

        #endregion

        public void MarkAllRowsDeleted()
        {
            stundenZuAuftragOrTätigkeitOhneDIFF.MarkAllRowsDeleted();
        }

        public void Load()
        {
            DataSourceDetails = null;
            DataSourceÜbersicht= null;
            try
            {
                connector.BeginTransaction();
                LoadSollStundenFromMitarbeiter();
                DataSourceDetails = LoadStundenZuAuftragOderTätigkeitOhneDIFF();
                LoadStundenZuAuftragOderTätigkeitNurDIFF();
                LoadAuslagenZulagen();
                LoadSollstundenFromTagestamm();
                LoadNachtSonnFeiertage();
                DataSourceÜbersicht = LoadÜbersicht();
            }
            finally
            {
                connector.RollbackTransaction();
            }
        }

        private void LoadStundenZuAuftragOderTätigkeitNurDIFF()
        {
            QueryOnlyDiff(stundenZuAuftragOrTätigkeitNurDIFF, on: true);
            stundenZuAuftragOrTätigkeitNurDIFF.Load();
        }

        private void LoadNachtSonnFeiertage()
        {
            nachtSonnFeiertagsarbeitRepository.Load();
        }

        private void LoadSollstundenFromTagestamm()
        {
            sollStundenFromTagestammRepository.Load();
        }

        private void LoadAuslagenZulagen()
        {
            auslagenZulagenRepository.Load();
        }

        private void LoadSollStundenFromMitarbeiter()
        {
            sollstundenFromMitarbeiterRepository.Load();
        }

        private object LoadÜbersicht()
        {
            übersichtRepository.Load(
                sollstundenFromMitarbeiterRepository.DataTable,
                stundenZuAuftragOrTätigkeitNurDIFF.DataTable,
                auslagenZulagenRepository.DataTable,
                sollStundenFromTagestammRepository.DataTable,
                nachtSonnFeiertagsarbeitRepository.GetLogTable(firstDayOfMonth),
                stundenZuAuftragOrTätigkeitOhneDIFF.DataTable,
                mitarbeiterId
                );
            return übersichtRepository.DataSource;
        }

        private void QueryOnlyDiff(IDataTableRepository dataTableRepository, bool on)
        {
            ((StundenZuTätigkeitenOrAuftragQuery)dataTableRepository.Query).OnlyDiff = on;
        }

        private object LoadStundenZuAuftragOderTätigkeitOhneDIFF()
        {
            var sollstundenTable = sollstundenFromMitarbeiterRepository.DataTable;
            stundenZuAuftragOrTätigkeitOhneDIFF.CreateAndFillStundenNachweisTabelle(sollstundenTable);
            stundenZuAuftragOrTätigkeitOhneDIFF.CreateSollstundenCondition(sollstundenTable);
            QueryOnlyDiff(stundenZuAuftragOrTätigkeitOhneDIFF, false);
            stundenZuAuftragOrTätigkeitOhneDIFF.Load();
            stundenZuAuftragOrTätigkeitOhneDIFF.AddFeiertageAnArbeitstagen(sollstundenTable);
            return stundenZuAuftragOrTätigkeitOhneDIFF.DataSource;
        }

        public bool HasChanges()
        {
            return stundenZuAuftragOrTätigkeitOhneDIFF.HasChanges()
                   || übersichtRepository.HasChanges();
        }

        public void RejectChanges()
        {
            DataSourceDetails = null;
            DataSourceÜbersicht = null;
            stundenZuAuftragOrTätigkeitOhneDIFF.RejectChanges();
            übersichtRepository.RejectChanges();
            DataSourceDetails = stundenZuAuftragOrTätigkeitOhneDIFF.DataSource;
            DataSourceÜbersicht = übersichtRepository.DataSource;

        }

        public bool HasErrors()
        {
            return stundenZuAuftragOrTätigkeitOhneDIFF.HasErrors()
                   || übersichtRepository.HasErrors();
        }

        public void ResetErrors()
        {
            stundenZuAuftragOrTätigkeitOhneDIFF.ResetErrors();
            übersichtRepository.ResetErrors();
        }

        public void Save()
        {
            stundenZuAuftragOrTätigkeitOhneDIFF.Save();
            übersichtRepository.Save();
        }

        public int GetKeyIndexOf(string id)
        {
            return stundenZuAuftragOrTätigkeitOhneDIFF.GetKeyIndexOf(id);
        }

        public IDbConnectorTransaction CreateTransaction()
        {
            return new DbConnectorTransaction(connector);
        }


        #region property change

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
        protected void RaisePropertyChanged(System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            var propertyChanged = PropertyChanged;
            if (propertyChanged != null)
                propertyChanged(this, eventArgs);
        }

        #endregion
    }
}
