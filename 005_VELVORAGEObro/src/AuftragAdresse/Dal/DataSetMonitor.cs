/*
 * Keeps an in-memory master table of order/address rows in step with its two dependent tables, a
 * details table with one row per address type and an info table with one row per key.
 * RegisterEvents hooks handlers on all three table events; each change is routed into Sync, which
 * switches the synchronizer's SyncEnabled off while it edits rows so the events raised by those
 * edits return early instead of recursing. Address types are kept in the master row as one
 * space-separated string of short names, which is mapped to type ids through a lazily loaded
 * dictionary and reconciled with the details rows. RegisterEvents should be called only once the
 * data set exists, since it subscribes nothing otherwise.
 */
using VELVORA.GEObüro.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public class DataSetMonitor
    {
        /// <summary>
        /// Short name to type id map, fetched from the repository on first use only; unknown names
        /// are looked up here and treated as id -1.
        /// </summary>
        private Lazy<Dictionary<string, int>> kurznameToAdresstypIdDictionary;
        /// <summary>
        /// Short names of blocked address types, also loaded lazily on first access.
        /// </summary>
        private Lazy<List<string>> gesperrteAdresstypenKurznamen;
        private readonly AuftragAdresseDataSetHandler dataSetHandler;
        private readonly AuftragAdresseSynchronizer synchronizer;
        private readonly AuftragAdresseRowAccessor rowAccessor;
        /// <summary>
        /// Holds the SyncEnabled value saved at TableClearing so TableCleared can put it back;
        /// stays true if no clear has happened.
        /// </summary>
        private bool cachedSyncEnabled = true;
        /// <summary>
        /// Re-entrance guard: this handler writes the same column it listens to, and the flag stops
        /// the nested ColumnChanged from being handled again.
        /// </summary>
        private bool Is_MasterDatatable_User_changed_Adresstypen_ColumnChanged_active = false;
        /// <summary>
        /// Re-entrance guard for the info/Vertreter/key handler, set only while that handler runs.
        /// </summary>
        private bool Is_MasterDatatable_User_changed_AdressInfos_ColumnChanged_active = false;
        /// <summary>
        /// Separator between short names in the address-type column, used both for splitting and
        /// joining.
        /// </summary>
        private readonly char delimiter = ' ';

        public DataSetMonitor(AuftragAdresseDataSetHandler dataSetHandler, 
                              AuftragAdresseSynchronizer synchronizer, 
                              AuftragAdresseRowAccessor rowAccessor,
                              AdresstypenRepository adresstypenRepository)
        {
            this.rowAccessor = rowAccessor;
            this.synchronizer = synchronizer;
            this.dataSetHandler = dataSetHandler;
            // Both lambdas run only on the first Value access, so no repository query happens at
            // construction.
            this.kurznameToAdresstypIdDictionary = new Lazy<Dictionary<string, int>>(() => adresstypenRepository.GetKurznameToAdresstypIdDictionary());
            this.gesperrteAdresstypenKurznamen = new Lazy<List<string>>(() => adresstypenRepository.GetGesperrteAdresstypKurznameNamen().ToList());
        }

        public void RegisterEvents()
        {
            // With no data set there are no tables to hook, so the call does nothing.
            if (!dataSetHandler.ExistDataSet()) return;

            // Removing first makes repeated calls safe: each handler ends up attached exactly once
            // instead of firing twice.
            UnregisterEvents();

            dataSetHandler.MasterDatatable.ColumnChanged += MasterDatatable_User_changed_Adresstypen_ColumnChanged;
            dataSetHandler.MasterDatatable.ColumnChanged += MasterDatatable_User_changed_AdressInfos_ColumnChanged;
            dataSetHandler.MasterDatatable.ColumnChanging += MasterDatatable_User_changing_Auftrag_or_Adresse_ColumnChanging;
            // Hooked to RowDeleting, so dependent rows are removed while the master row's current
            // values can still be read.
            dataSetHandler.MasterDatatable.RowDeleting += MasterDatatable_RowDeleted;
            dataSetHandler.MasterDatatable.RowChanged += MasterDatatable_NewRow_RowChanged;
            dataSetHandler.MasterDatatable.TableClearing += MasterDatatable_TableClearing;
            dataSetHandler.MasterDatatable.TableCleared += MasterDatatable_TableCleared;
            // Rejects an added master row whose key already exists; an exception thrown here
            // propagates out of the add.
            dataSetHandler.MasterDatatable.RowChanging += MasterDatatable_RowChanging_Check_Fk_Values_if_unique;

            dataSetHandler.DetailsDatatable.RowChanged += DetailsDatatable_RowChanged;
            dataSetHandler.DetailsDatatable.RowDeleted += DetailsDatatable_RowDeleted;
        }

        /// <summary>
        /// Only additions are checked here; key edits on existing rows are checked in the
        /// ColumnChanging handler.
        /// </summary>
        private void MasterDatatable_RowChanging_Check_Fk_Values_if_unique(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Add)
            {
                return;
            }

            var row = e.Row;
            var fkId = rowAccessor.GetForeignKeyIdFromRow(row);

            VerifyTheFkIdDoesNotExist(row, fkId);
        }

        /// <summary>
        /// Linear scan over the master rows returned by Select(), which omits deleted rows; the
        /// changed row itself is skipped so it never collides with its own key. Example: rows with
        /// keys 5 and 7 exist, adding a row with key 5 throws.
        /// </summary>
        private void VerifyTheFkIdDoesNotExist(DataRow changedRow, int fkId)
        {
            foreach (System.Data.DataRow row in dataSetHandler.MasterDatatable.Select())
            {
                if (row != changedRow && rowAccessor.GetForeignKeyIdFromRow(row) == fkId)
                {
                    var fkDisplayName = GetFkDisplayName();

                    // The message names the key column by its display name taken from the row
                    // accessor.
                    throw new Exception($"Der Wert für {fkDisplayName} ist in der Tabelle bereits enthalten.");
                }
            }
        }

        private string GetFkDisplayName()
        {
            return rowAccessor.GetFkDisplayName();
        }

        public void UnregisterEvents()
        {
            if (!dataSetHandler.ExistDataSet()) return;

            dataSetHandler.MasterDatatable.ColumnChanged -= MasterDatatable_User_changed_Adresstypen_ColumnChanged;
            dataSetHandler.MasterDatatable.ColumnChanged -= MasterDatatable_User_changed_AdressInfos_ColumnChanged;
            dataSetHandler.MasterDatatable.ColumnChanging -= MasterDatatable_User_changing_Auftrag_or_Adresse_ColumnChanging;
            dataSetHandler.MasterDatatable.RowDeleting -= MasterDatatable_RowDeleted;
            dataSetHandler.MasterDatatable.RowChanged -= MasterDatatable_NewRow_RowChanged;
            dataSetHandler.MasterDatatable.TableClearing -= MasterDatatable_TableClearing;
            dataSetHandler.MasterDatatable.TableCleared -= MasterDatatable_TableCleared;
            dataSetHandler.MasterDatatable.RowChanging -= MasterDatatable_RowChanging_Check_Fk_Values_if_unique;

            dataSetHandler.DetailsDatatable.RowChanged -= DetailsDatatable_RowChanged;
            dataSetHandler.DetailsDatatable.RowDeleted -= DetailsDatatable_RowDeleted;
        }

        /// <summary>
        /// Restores the saved flag, so a clear performed while sync was off leaves it off.
        /// </summary>
        private void MasterDatatable_TableCleared(object sender, DataTableClearEventArgs e)
        {
            synchronizer.SyncEnabled = cachedSyncEnabled;
        }

        /// <summary>
        /// Sync is switched off for the whole Clear and the previous state is remembered for
        /// TableCleared.
        /// </summary>
        private void MasterDatatable_TableClearing(object sender, DataTableClearEventArgs e)
        {
            cachedSyncEnabled = synchronizer.SyncEnabled;
            synchronizer.SyncEnabled = false;
        }

        /// <summary>
        /// A newly added master row gets its details and info rows built from its own values; only
        /// Add actions are handled.
        /// </summary>
        private void MasterDatatable_NewRow_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            if (e.Action != DataRowAction.Add)
            {
                return;
            }

            OnAdresstypenColumnChanged(e.Row);
            OnAdressInfoColumnChanged(e.Row);
        }

        /// <summary>
        /// Any details change rebuilds the master's summary columns; changes made by this class
        /// inside Sync return early there because SyncEnabled is false.
        /// </summary>
        private void DetailsDatatable_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            SyncAdresstypenAndBemerkungenColumnInMaster();
        }

        private void DetailsDatatable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            SyncAdresstypenAndBemerkungenColumnInMaster();
        }

        /// <summary>
        /// Reacts only to the address-type column while sync is on; blocked types are removed from
        /// the value first, then the details table is rebuilt from what remains.
        /// </summary>
        private void MasterDatatable_User_changed_Adresstypen_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (Is_MasterDatatable_User_changed_Adresstypen_ColumnChanged_active)
            {
                return;
            }

            if (!synchronizer.SyncEnabled)
            {
                return;
            }

            if (!rowAccessor.IsAdresstypenColumn(e.Column))
            {
                return;
            }

            try
            {
                Is_MasterDatatable_User_changed_Adresstypen_ColumnChanged_active = true;

                // In ColumnChanged the proposed value is the value just written; writing the
                // corrected value raises ColumnChanged again, which the guard flag stops.
                EntferneNeuEingegebeneGesperrteAdresstypen(e.Row, e.ProposedValue?.ToString());

                OnAdresstypenColumnChanged(e.Row);
            }
            finally
            {
                Is_MasterDatatable_User_changed_Adresstypen_ColumnChanged_active = false;
            }
        }

        /// <summary>
        /// Strips blocked short names that the user added to an existing row, keeping blocked names
        /// that were already in its original value; new rows and empty input are left as they are.
        /// Example: blocked {X, Y}, original "A X", entered "A X Y": blocked entered [X, Y], diff
        /// [Y], result "A X".
        /// </summary>
        private void EntferneNeuEingegebeneGesperrteAdresstypen(DataRow row, string eingegebeneAdresstypen)
        {
            if (rowAccessor.IsNew(row))
            {
                return;
            }

            if (String.IsNullOrEmpty(eingegebeneAdresstypen))
            {
                return;
            }

            var eingegebeneGesperrte = GetGesperrteAdresstypen(eingegebeneAdresstypen);
            if (eingegebeneGesperrte.Length > 0)
            {
                var originalAdresstypen = rowAccessor.GetAdresstypenFromRow(row, original: true);
                var originalAdresstypenList = ExtractAdresstypenFrom(originalAdresstypen).ToList();

                var diff = DiffAdresstypen(eingegebeneGesperrte, originalAdresstypenList);
                if (diff.Count > 0)
                {
                    var alleEingegebeneKurznamen = ExtractAdresstypenFrom(eingegebeneAdresstypen);

                    var korrigierteKurznamenList = RemoveKurznamen(diff, alleEingegebeneKurznamen);

                    string korrigierteKurznamenString = JoinAdresstypen(korrigierteKurznamenList);
                    rowAccessor.SetAdresstypenToRow(row, korrigierteKurznamenString);
                }
            }
        }

        /// <summary>
        /// List.Remove drops only the first exact-case match for each listed name; the names to
        /// remove come from the entered string itself, so their case matches.
        /// </summary>
        private List<string> RemoveKurznamen(List<string> zuEntfernendeKurznamen, string[] kurznamen)
        {
            var listResult = kurznamen.ToList();

            foreach (var zname in zuEntfernendeKurznamen)
            {
                listResult.Remove(zname);
            }

            return listResult;
        }

        /// <summary>
        /// Joins with a single separator, the inverse of the split done by ExtractAdresstypenFrom.
        /// </summary>
        private string JoinAdresstypen(List<string> kurznamenList)
        {
            return String.Join(new string(delimiter, 1), kurznamenList);
        }

        /// <summary>
        /// Returns the entered blocked names that the original value did not contain, compared
        /// without regard to case.
        /// </summary>
        private List<string> DiffAdresstypen(string[] eingegebeneGesperrteAdresstypen, List<string> originalAdresstypenList)
        {
            var diff = new List<string>();
            foreach (string ngesperrt in eingegebeneGesperrteAdresstypen)
            {
                if (!originalAdresstypenList.Contains(ngesperrt, StringComparer.OrdinalIgnoreCase))
                {
                    diff.Add(ngesperrt);
                }
            }

            return diff;
        }

        /// <summary>
        /// Filters the entered short names to those on the blocked list, compared without regard to
        /// case; duplicates in the input are kept.
        /// </summary>
        private string[] GetGesperrteAdresstypen(string adresstypen)
        {
            var adresstypNamen = ExtractAdresstypenFrom(adresstypen);

            var gesperrteKurznamen = gesperrteAdresstypenKurznamen.Value;
            var result = adresstypNamen.Where(name => gesperrteKurznamen.Contains(name, System.StringComparer.OrdinalIgnoreCase)).ToArray();

            return result;
        }

        /// <summary>
        /// Any edit to the info, Vertreter or key column rewrites the row's info row; the flag
        /// guards against re-entry while that happens.
        /// </summary>
        private void MasterDatatable_User_changed_AdressInfos_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (Is_MasterDatatable_User_changed_AdressInfos_ColumnChanged_active)
            {
                return;
            }

            if (!synchronizer.SyncEnabled)
            {
                return;
            }

            if (!rowAccessor.IsAdressInfoColumn(e.Column) 
                && !rowAccessor.IsVertreterColumn(e.Column) 
                && !rowAccessor.IsFkColumn(e.Column))
            {
                return;
            }

            try
            {
                Is_MasterDatatable_User_changed_AdressInfos_ColumnChanged_active = true;

                OnAdressInfoColumnChanged(e.Row);
            }
            finally
            {
                Is_MasterDatatable_User_changed_AdressInfos_ColumnChanged_active = false;
            }
        }

        /// <summary>
        /// Fires before a key value is stored, so the row still carries the old key while dependent
        /// rows are moved to the new one. Only int values on the key column are handled; if the new
        /// key already exists the exception aborts the change.
        /// </summary>
        private void MasterDatatable_User_changing_Auftrag_or_Adresse_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            if (!(e.ProposedValue is int))
            {
                return;
            }

            if (!synchronizer.SyncEnabled)
            {
                return;
            }

            if (!IsFkColumnChanged(e))
            {
                return;
            }

            var newDetailsColumnId = (int)e.ProposedValue;

            VerifyTheFkIdDoesNotExist(e.Row, newDetailsColumnId);

            OnFkColumnChanging(e.Row, newDetailsColumnId);
        }

        private bool IsFkColumnChanged(DataColumnChangeEventArgs e)
        {
            return rowAccessor.IsFkColumn(e.Column);
        }

        private void MasterDatatable_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            OnRowDeleted(e.Row);
        }

        /// <summary>
        /// Runs the synchronizer's rebuild of the master address-type and remark columns under the
        /// Sync guard, so it does nothing while a sync is already in progress.
        /// </summary>
        public void SyncAdresstypenAndBemerkungenColumnInMaster()
        {
            Sync(synchronizer.SynchronizeAdresstypenAndBemerkungenFromDetailsDatatable);
        }

        /// <summary>
        /// Info rows are removed before detail rows, both inside one Sync so their deletions do not
        /// re-trigger the details handlers.
        /// </summary>
        private void OnRowDeleted(DataRow row)
        {
            Sync(() =>
            {
                DeleteInfoRows(row);
                DeleteDetailRows(row);
            });
        }

        private void OnAdressInfoColumnChanged(DataRow row)
        {
            Sync(() =>
            {
                SyncAdressInfo(row);
            });
        }

        /// <summary>
        /// Returns at once when sync is off, which makes nested calls and events raised by its own
        /// edits no-ops. The finally block calls OnSynchronized and re-enables sync even if the
        /// action throws; setting true is correct because the method proceeds only when the flag
        /// was true.
        /// </summary>
        private void Sync(Action action)
        {
            if (!synchronizer.SyncEnabled) return;

            try
            {
                synchronizer.SyncEnabled = false;

                synchronizer.OnSynchronizing();
                action();
            }
            finally
            {
                synchronizer.OnSynchronized();
                synchronizer.SyncEnabled = true;
            }
        }

        /// <summary>
        /// New rows not yet in a table are skipped; for others the details table is reconciled with
        /// the parsed type ids and the master summary is rebuilt afterwards.
        /// </summary>
        private void OnAdresstypenColumnChanged(DataRow row)
        {
            if (rowAccessor.IsNewDetached(row))
            {
                return;
            }

            Action action = () =>
            {
                var detailsColumnId = rowAccessor.GetForeignKeyIdFromRow(row);
                string adresstypen = rowAccessor.GetAdresstypenFromRow(row, original: false);
                // Short names missing from the dictionary are dropped here, so they create no
                // detail rows.
                var adresstypIds = GetAdresstypIds(adresstypen);

                // First sync the details table and then the master column (see below)
                SynchronizeAdresstypenToAuftragsAdresseDetailsTable(adresstypIds, detailsColumnId);
                synchronizer.SynchronizeAdresstypenAndBemerkungenFromDetailsDatatable();
            };

            Sync(action);
        }

        /// <summary>
        /// Moves all details and info rows from the row's current key to the new key; skipped for
        /// new detached rows.
        /// </summary>
        private void OnFkColumnChanging(DataRow row, int newDetailsColumnId)
        {
            if (rowAccessor.IsNewDetached(row))
            {
                return;
            }

            Action action = () =>
            {
                // Read during ColumnChanging, so this is still the old key value.
                var detailsColumnId = rowAccessor.GetForeignKeyIdFromRow(row);
                ChangeAllDetailsColumnIdsInAuftragAdresseDetailsToNewDetailsColumnId(detailsColumnId, newDetailsColumnId);
                foreach (var infoRow in rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.AuftragAdresseInfoDatatable, detailsColumnId))
                {
                    infoRow[rowAccessor.FkAuftragOrAdresseIdFieldName] = newDetailsColumnId;
                }
            };

            Sync(action);
        }

        private void ChangeAllDetailsColumnIdsInAuftragAdresseDetailsToNewDetailsColumnId(int detailsColumnId, int newDetailsColumnId)
        {
            var rows = rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.DetailsDatatable, detailsColumnId);
            ChangeAllDetailsColumnIdsInRows(rows, newDetailsColumnId);
        }

        private void ChangeAllDetailsColumnIdsInRows(DataRow[] rows, int newDetailsColumnId)
        {
            foreach (var row in rows)
            {
                rowAccessor.SetDetailsColumnIdToRow(row, newDetailsColumnId);
            }
        }

        private void DeleteInfoRows(DataRow row)
        {
            var detailsColumnId = rowAccessor.GetForeignKeyIdFromRow(row);
            var rows = rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.AuftragAdresseInfoDatatable, detailsColumnId);

            rowAccessor.DeleteRows(rows);
        }

        private void DeleteDetailRows(DataRow row)
        {
            var detailsColumnId = rowAccessor.GetForeignKeyIdFromRow(row);
            var rows = rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.DetailsDatatable, detailsColumnId);

            rowAccessor.DeleteRows(rows);
        }

        /// <summary>
        /// Both the current and the original key are read so that an info row filed under the old
        /// key can be found and moved.
        /// </summary>
        private void SyncAdressInfo(DataRow row)
        {
            var detailsColumnId = rowAccessor.GetForeignKeyIdFromRow(row);
            var detailsColumnIdOriginal = rowAccessor.GetForeignKeyIdFromRowOriginal(row);
            var bemerkung = rowAccessor.GetAdressInfoFromMasterRow(row);
            var adresseVertreterId = rowAccessor.GetAdresseVertreterFromMasterRow(row);

            SynchronizeAdressInfoToAuftragsAdresseInfoTable(detailsColumnIdOriginal, detailsColumnId, bemerkung, adresseVertreterId);
        }

        private void SynchronizeAdressInfoToAuftragsAdresseInfoTable(int? detailsColumnIdOriginal, int detailsColumnId, string bemerkung, int? adresseVertreterId)
        {
            // The info row is looked up under the current key first, then under the original key,
            // so that after a key change it is moved rather than duplicated. Rows without an
            // original version use only the current key.
            int oldColId = detailsColumnIdOriginal ?? detailsColumnId;

            var infoRow = rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.AuftragAdresseInfoDatatable, detailsColumnId)
                          .FirstOrDefault()
                          ?? rowAccessor.GetAllRowsForDetailsColumnId(dataSetHandler.AuftragAdresseInfoDatatable, oldColId)
                          .FirstOrDefault();

            // No info row under either key: a new one is created and added with the current key.
            if (infoRow == null)
            {
                infoRow = dataSetHandler.AuftragAdresseInfoDatatable.NewRow();
                infoRow[rowAccessor.FkAuftragOrAdresseIdFieldName] = detailsColumnId;
                dataSetHandler.AuftragAdresseInfoDatatable.Rows.Add(infoRow);
            }

            // Re-set even for found rows, which moves a row found under the old key to the new
            // one.
            infoRow[rowAccessor.FkAuftragOrAdresseIdFieldName] = detailsColumnId;
            infoRow["Bemerkung"] = bemerkung;
            // A missing Vertreter id is stored as DBNull.
            infoRow["#Adresse#Vertreter"] = (object)adresseVertreterId ?? DBNull.Value;
        }

        /// <summary>
        /// Removing before adding lets the second step see only the rows that remain.
        /// </summary>
        private void SynchronizeAdresstypenToAuftragsAdresseDetailsTable(int[] adresstypIds, int detailsColumnId)
        {
            RemoveDeletedAdresstypen(adresstypIds, detailsColumnId);
            AddMissingAdresstypen(adresstypIds, detailsColumnId);
        }

        private void AddMissingAdresstypen(int[] adresstypIds, int detailsColumnId)
        {
            foreach (var adresstypId in adresstypIds)
            {
                if (AdresstypIsMissingInAuftragAdresseDetailsTable(adresstypId, detailsColumnId))
                {
                    AddAdresstypToAuftragAdresseDetailsTable(adresstypId, detailsColumnId);
                }
            }
        }

        private void RemoveDeletedAdresstypen(int[] adresstypIds, int detailsColumnId)
        {
            var rowsToDelete = GetRowsToDelete(adresstypIds, detailsColumnId);

            rowAccessor.DeleteRows(rowsToDelete);
        }

        /// <summary>
        /// Selects this key's detail rows whose type id is no longer listed. Example: ids [2, 5]
        /// and rows for key 9 with types 2 and 3: the type-3 row is deleted, then a type-5 row is
        /// added.
        /// </summary>
        private DataRow[] GetRowsToDelete(int[] adresstypIds, int detailsColumnId)
        {
            var result = dataSetHandler.DetailsDatatable
                                       .AsEnumerable()
                                       .Where(row => RowAdresstypIdIsMissingInAdresstypIds(row, adresstypIds, detailsColumnId))
                                       .ToArray();
            return result;
        }

        /// <summary>
        /// Deleted rows are skipped because a deleted DataRow has no current version to read values
        /// from.
        /// </summary>
        private bool RowAdresstypIdIsMissingInAdresstypIds(DataRow row, int[] adresstypIds, int detailsColumnId)
        {
            if (rowAccessor.IsRowDeleted(row))
            {
                return false;
            }

            var adresstypId = rowAccessor.GetAdresstypIdFromRow(row);
            var fkId = rowAccessor.GetForeignKeyIdFromRow(row);

            return detailsColumnId == fkId && !adresstypIds.Contains(adresstypId);
        }

        /// <summary>
        /// True when no undeleted detail row has both this key and this type id.
        /// </summary>
        private bool AdresstypIsMissingInAuftragAdresseDetailsTable(int adresstypId, int detailsColumnId)
        {
            var result  = !dataSetHandler.DetailsDatatable
                                         .AsEnumerable()
                                         .Where(row => ContainsAdresstypAndDetailsColumnId(row, adresstypId, detailsColumnId))
                                         .Any();
            return result;
        }

        private bool ContainsAdresstypAndDetailsColumnId(DataRow row, int adresstypId, int detailsColumnId)
        {
            if (rowAccessor.IsRowDeleted(row))
            {
                return false;
            }

            var fkId = rowAccessor.GetForeignKeyIdFromRow(row);
            var adresstypIdInRow = rowAccessor.GetAdresstypIdFromRow(row);

            return fkId == detailsColumnId && adresstypIdInRow == adresstypId;
        }

        private void AddAdresstypToAuftragAdresseDetailsTable(int adresstypId, int detailsColumnId)
        {
            var newDetailsRow = dataSetHandler.DetailsDatatable.NewRow();

            rowAccessor.SetAdresstypAndFkId(newDetailsRow, adresstypId, detailsColumnId);
            dataSetHandler.DetailsDatatable.Rows.Add(newDetailsRow);
        }

        /// <summary>
        /// Null yields no ids; names without a dictionary entry map to -1 and are filtered out, so
        /// "A ZZ" with ZZ unknown yields only A's id.
        /// </summary>
        private int[] GetAdresstypIds(string adresstypen)
        {
            if (adresstypen == null) return new int[] { };

            var result = ExtractAdresstypenFrom(adresstypen)
                         .Select(adresstyp => new { adresstyp, adresstypId = GetAdresstypIdFromKurznamen(adresstyp) })
                         .Where(a => a.adresstypId >= 0)
                         .Select(a => a.adresstypId)
                         .ToArray();

            return result;
        }

        /// <summary>
        /// Splits on the single separator character; null yields an empty array.
        /// </summary>
        private string[] ExtractAdresstypenFrom(string adresstypen)
        {
            if (adresstypen == null) return new string[] { };

            var adresstypIds = adresstypen.Split(new char[] { delimiter });
            return adresstypIds;
        }

        /// <summary>
        /// Returns -1 for a short name that has no entry, a value GetAdresstypIds filters out.
        /// </summary>
        private int GetAdresstypIdFromKurznamen(string adresstyp)
        {
            var success = kurznameToAdresstypIdDictionary.Value.TryGetValue(adresstyp, out int result);
            return success ? result : -1;
        }
    }
}
