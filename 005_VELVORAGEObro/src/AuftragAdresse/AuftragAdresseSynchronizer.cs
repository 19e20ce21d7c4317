/*
 * Keeps the master order-address table's Adresstypen and Bemerkungen columns filled from related
 * tables in one DataSet. Assigning DataSet detaches the DataSetMonitor, swaps the set, runs a full
 * sync with SyncEnabled off, and then reattaches the monitor. A full sync first writes inherited
 * types from the Gemarkung table, plus the Hauptauftrag table in multi-selection mode. It then
 * writes the directly assigned types from the details table and the Bemerkung text from the
 * address info table, and finally accepts the changes on the master and details tables. Writes
 * target master rows matched by foreign key and group id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.AuftragAdresse
{
    public class AuftragAdresseSynchronizer
    {
        /// <summary>
        /// Receives this instance, the handler, the row accessor and the type repository; the
        /// DataSet setter toggles its event registration.
        /// </summary>
        private DataSetMonitor dataSetMonitor;
        private readonly AuftragAdresseDataSetHandler dataSetHandler = new AuftragAdresseDataSetHandler();
        private AuftragAdresseRowAccessor rowAccessor;
        private readonly Lazy<IIdSelections> idSelections;
        /// <summary>
        /// A public switch that the controller toggles around saves; SyncAll also forces it off
        /// temporarily and restores the prior value.
        /// </summary>
        public bool SyncEnabled { get; set; } = true;

        /// <summary>
        /// Loads the Adresstypen repository eagerly and sets the accessor's foreign key field name,
        /// so the accessor passed in is changed before the monitor receives it.
        /// </summary>
        public AuftragAdresseSynchronizer(AdresstypenRepository adresstypenRepository, AuftragAdresseRowAccessor rowAccessor, string detailsColumnName, Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            adresstypenRepository.Load();
            this.rowAccessor = rowAccessor;
            this.rowAccessor.FkAuftragOrAdresseIdFieldName = detailsColumnName;
            dataSetMonitor = new DataSetMonitor(dataSetHandler, this, rowAccessor, adresstypenRepository);
        }
        
        public event EventHandler Synchronized;
        public event EventHandler Synchronizing;
        
        /// <summary>
        /// The setter order matters: unregistering first keeps the monitor from reacting to the
        /// swap and the full sync, and registering last attaches it to the new set. SyncAll does
        /// nothing when ExistDataSet reports no set.
        /// </summary>
        public DataSet DataSet
        {
            get => dataSetHandler.DataSet;
            set
            {
                dataSetMonitor.UnregisterEvents();
                dataSetHandler.DataSet = value;
                SyncAll();
                dataSetMonitor.RegisterEvents();
            }
        }

        private void SyncAll()
        { 
            if (!dataSetHandler.ExistDataSet()) return;
            bool cachedEnabled = SyncEnabled;
            try
            {
                SyncEnabled = false;

                SynchronizeAdresstypenAndBemerkungenForInheritedRows();
                SynchronizeAdresstypenAndBemerkungenFromDetailsDatatable();
                SynchronizeFromAdressInfoTableToMasterTable();
                
                // AcceptChanges resets the row states to Unchanged, so the values computed here
                // are not seen as pending modifications.
                dataSetHandler.MasterDatatable.AcceptChanges();
                dataSetHandler.DetailsDatatable.AcceptChanges();
            }
            finally {
                // Restoring in finally means an exception during the sync still returns
                // SyncEnabled to its earlier value.
                SyncEnabled = cachedEnabled;
            }
        }

        /// <summary>
        /// Example: a master row with #Auftrag 5 and #Adresse 7 takes the Bemerkung of the first
        /// info row matching both ids; a non-string Bemerkung is passed as null, and a row with no
        /// match is left unchanged.
        /// </summary>
        private void SynchronizeFromAdressInfoTableToMasterTable()
        {
            try
            {
                dataSetHandler.MasterDatatable.BeginLoadData();
                foreach (var row in dataSetHandler.MasterDatatable.Select())
                {
                    var auftragId = (int)row["#Auftrag"];
                    var adresseId = (int)row["#Adresse"];
                    var adressInfos = dataSetHandler.AuftragAdresseInfoDatatable.Select($"[#Auftrag]={auftragId} AND [#Adresse]={adresseId}");
                    if (adressInfos.Any())
                    {
                        rowAccessor.SetAdressInfoToMasterRow(row, adressInfos[0]["Bemerkung"] as string);
                    }
                    
                }
            }
            finally
            {
                dataSetHandler.MasterDatatable.EndLoadData();
            }
        }

        /// <summary>
        /// Public so code holding this instance can raise Synchronizing and Synchronized; the view
        /// model maps them to its IsSyncAdressdaten flag.
        /// </summary>
        public void OnSynchronizing()
        {
            Synchronizing?.Invoke(this, EventArgs.Empty);
        }

        public void OnSynchronized()
        {
            Synchronized?.Invoke(this, EventArgs.Empty);
        }

        public void SynchronizeAdresstypenAndBemerkungenFromDetailsDatatable()
        {
            Sync(dataSetHandler.DetailsDatatable, false);
        }
        
        private void SynchronizeAdresstypenAndBemerkungenForInheritedRows()
        {
            Sync(dataSetHandler.AuftragAdresseGemarkungDatatable, true);
            // The Hauptauftrag pass runs only in multi-selection mode and with add set, so its
            // types are appended to the row's existing value rather than replacing it.
            if (idSelections.Value.SelectionMode is SelectionType.Multi)
            {
                Sync(dataSetHandler.AuftragAdresseHauptauftragDatatable, true, addAdresstypen: true);
            }
        }
        
        /// <summary>
        /// BeginLoadData on the source table suspends its notifications and constraints while the
        /// dictionary is built; the writes go to the master table, which is wrapped the same way.
        /// </summary>
        private void Sync(DataTable dataTable, bool inheritedRows, bool addAdresstypen = false)
        {
            if (dataTable is null) return;
            try
            {
                dataTable.BeginLoadData();
                var defaultGroupId = GetDefaultGroupId();
                var dict = rowAccessor.CreateAdresstypenBemerkungenByFkIdDictionary(dataTable, defaultGroupId);
                FillAdresstypenAndBemerkungenColumnWithDictionary(dict, inheritedRows, addAdresstypen);
            }
            finally
            {
                dataTable.EndLoadData();
            }
        }
        
        private int? GetDefaultGroupId()
        {
            // Outside multi-selection mode no group id is used (null); in multi mode the first
            // selected id serves as the default, or null when Ids is null.
            if (idSelections.Value.SelectionMode is not SelectionType.Multi) return null;
            return idSelections.Value.Ids?[0];
        }

        private void FillAdresstypenAndBemerkungenColumnWithDictionary(Dictionary<(int fkId, int groupId), (string adresstypen, string informationen)> dict, bool inheritedRows, bool add = false)
        {
            try
            {
                dataSetHandler.MasterDatatable.BeginLoadData();
                foreach (var row in dataSetHandler.MasterDatatable.Select())
                {
                    UpdateRowForAdresstypenAndBemerkungen(dict, inheritedRows, row, add);
                }
            }
            finally
            {
                dataSetHandler.MasterDatatable.EndLoadData();
            }
        }

        private void UpdateRowForAdresstypenAndBemerkungen(Dictionary<(int fkId, int groupId), (string adresstypen, string informationen)> dict, bool inheritedRows, DataRow row, bool add)
        {
            if (inheritedRows)
                UpdateAdresstypenAndBemerkungenForRow(dict, row, rowAccessor.SetAdresstypenGeerbtToRow, add);
            else UpdateAdresstypenAndBemerkungenForRow(dict, row, rowAccessor.SetAdresstypenToRow);
        }

        /// <summary>
        /// Looks up the row by (foreign key id, group id). Example with add: a current value 'X'
        /// and a dictionary value 'Y' give 'XY', joined without a separator. A found entry also
        /// overwrites Bemerkungen. A missing entry clears only the types via the given setter when
        /// add is false, and leaves the row untouched when add is true.
        /// </summary>
        private void UpdateAdresstypenAndBemerkungenForRow(Dictionary<(int fkId, int groupId), (string adresstypen, string bemerkungen)> typenDict, DataRow row, Action<DataRow, string> setAdresstypen, bool add = false)
        {
            int nodeId = rowAccessor.GetForeignKeyIdFromRow(row);
            int groupId = rowAccessor.GetGroupIdFromRow(row);
            if (typenDict.TryGetValue((nodeId, groupId), out var adrsstypenUndBemerkungen))
            {
                var adresstypen = adrsstypenUndBemerkungen.adresstypen;
                var informationen = adrsstypenUndBemerkungen.bemerkungen;
                if (add)
                {
                    adresstypen = rowAccessor.GetAdresstypenFromRow(row, false) + adresstypen;
                }
                setAdresstypen.Invoke(row, adresstypen);
                rowAccessor.SetBemerkungenToRow(row, informationen);
            }
            else if (!add) ClearAdresstypenInRow(row, setAdresstypen);
        }

        private void ClearAdresstypenInRow(DataRow row, Action<DataRow, string> setAdresstypen)
        {
            setAdresstypen.Invoke(row, null);
        }
    }
}
