/*
 * Backs the order-address grid in two ways: it wires the repository's load and save events to an
 * AuftragAdresseSynchronizer, and it turns selected grid rows into order/address/type tuples for
 * the express correspondence service. Loading detaches the synchronizer's data set, and Loaded
 * attaches the newly loaded one, which triggers a full resync. Saving caches the synchronizer's
 * SyncEnabled flag and switches it off, and Saved restores it, so syncing resumes only once Saved
 * follows Saving. The view model subscribes to the synchronizer exposed here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.ExpressSchriftverkehr;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseController : DataRowItemController<int[]>
    {
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Holds the SyncEnabled value seen at Saving so Saved can restore it; it is overwritten on
        /// every save, so it only reflects the most recent one.
        /// </summary>
        private bool cachedSyncEnabled;
        private readonly IExpressSchriftverkehrService expressSchriftverkehrService;
        private AuftragAdresseSynchronizer auftragAdresseColumnSynchronizer;
        /// <summary>
        /// The setter raises a property change only when the value actually differs, and because it
        /// is private only the constructor assigns it.
        /// </summary>
        public AuftragAdresseSynchronizer AuftragAdresseColumnSynchronizer
        {
            get => auftragAdresseColumnSynchronizer;
            private set
            {
                if (Equals(auftragAdresseColumnSynchronizer, value)) return;
                auftragAdresseColumnSynchronizer = value;
                OnPropertyChanged(nameof(AuftragAdresseColumnSynchronizer));
            }
        }

        /// <summary>
        /// Casts the base repository to its concrete type so the loaded DataTable's DataSet can be
        /// handed to the synchronizer; the constructor accepts only this type, so the cast holds.
        /// </summary>
        private AuftragAdresseAdapterRepository MasterDetailRepository => (AuftragAdresseAdapterRepository)base.Repository;

        public AuftragAdresseController(AuftragAdresseAdapterRepository repository, AuftragAdresseVerifier verifier, AuftragAdresseSynchronizer auftragAdresseColumnSynchronizer, Lazy<IUserCommunicator> userCommunicator, IExpressSchriftverkehrService service) : base(repository, new[] { -1 })
        {
            AuftragAdresseColumnSynchronizer = auftragAdresseColumnSynchronizer;
            Verifier = verifier;
            this.userCommunicator = userCommunicator;
            expressSchriftverkehrService = service;
            InitEventsForSynchronizer();
        }

        public void SetDefaultAdresse(int? id)
        {
            // Sets the '#Adresse' column's DefaultValue, so rows created afterwards in this table
            // start with that address id; existing rows keep their value.
            DataTableRepository.DataTable.Columns["#Adresse"]!.DefaultValue = id;
        }
        
        #region Synchronizer

        /// <summary>
        /// Hooks the four repository lifecycle events; it is called once, from the constructor.
        /// </summary>
        private void InitEventsForSynchronizer()
        {
            Saving += (_,_) => OnSaving_DeactivateSync();
            Saved += (_,_) => OnSaved_ResetSyncEnabled();
            Loading += (_,_) => OnLoading_SetDataSetToNull();
            Loaded += (_,_) => OnLoaded_SetDataSet();
        }

        private void OnLoaded_SetDataSet()
        {
            AuftragAdresseColumnSynchronizer.DataSet = MasterDetailRepository.DataTable.DataSet;
        }

        private void OnLoading_SetDataSetToNull()
        {
            // Assigning null makes the synchronizer unregister its monitor events before the table
            // is refilled.
            AuftragAdresseColumnSynchronizer.DataSet = null;
        }

        private void OnSaved_ResetSyncEnabled()
        {
            AuftragAdresseColumnSynchronizer.SyncEnabled = cachedSyncEnabled;
        }

        private void OnSaving_DeactivateSync()
        {
            // The previous value is cached first, so Saved can restore it; the synchronizer then
            // sees SyncEnabled false for the whole save.
            cachedSyncEnabled = AuftragAdresseColumnSynchronizer.SyncEnabled;
            AuftragAdresseColumnSynchronizer.SyncEnabled = false;
        }
        #endregion
        
        #region Express-Schriftverkehr
        /// <summary>
        /// Example: two selected rows that both hold Auftrag 5, Adresse 7 and the same Adresstypen
        /// text yield one tuple after Distinct, since Tuple compares by value. An empty selection
        /// shows an error instead of opening the service.
        /// </summary>
        public void OpenExpressSchriftverkehr(object[] selectedRowObjects)
        {
            var values = CreateAuftragAdresseAdresstypElemente(selectedRowObjects);
            if (values.Count() > 0) 
            {
                var distinctList = values.Distinct().ToList();
                ShowExpressSchriftverkehr(distinctList);
            }
            else userCommunicator.Value.Error("Express-Schriftverkehr", "Keine Zeile ausgewählt");
        }

        /// <summary>
        /// Produces one tuple per selected object, in selection order, with duplicates kept; each
        /// object is expected to be a DataRowView.
        /// </summary>
        private IEnumerable<Tuple<int, int, string>> CreateAuftragAdresseAdresstypElemente(object[] selectedRowObjects)
        {
            List<Tuple<int, int, string>> auftragAdresseAdresstypElemente = new List<Tuple<int, int, string>>();
            foreach (var rowValue in selectedRowObjects)
            {
                DataRowView row = GetRow(rowValue);
                Tuple<int, int, string> auftragAdresseAdresstypElement = GetAuftragAdresseAdresstypFromRow(row);
                auftragAdresseAdresstypElemente.Add(auftragAdresseAdresstypElement);
            }
            return auftragAdresseAdresstypElemente;
        }
        
        private Tuple<int, int, string> GetAuftragAdresseAdresstypFromRow(DataRowView row)
        {
            // The casts expect #Auftrag and #Adresse to hold ints; Adresstypen is read via
            // ToString, so a DBNull value becomes an empty string.
            var auftragId = (int)row["#Auftrag"];
            var adresseId = (int)row["#Adresse"];
            var adresstypen = row["Adresstypen"].ToString();
            return new Tuple<int,int,string>(auftragId,adresseId,adresstypen);
        }
        
        private void ShowExpressSchriftverkehr(List<Tuple<int, int, string>> auftragAdresseAdresstypElemente)
        {
            expressSchriftverkehrService.Show(auftragAdresseAdresstypElemente);
        }
        
        private DataRowView GetRow(object value)
        {
            // Returns null for any object that is not a DataRowView.
            return value as DataRowView;
        }
        #endregion
    }
}
