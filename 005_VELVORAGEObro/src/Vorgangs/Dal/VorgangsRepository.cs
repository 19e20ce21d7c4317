/*
 * Data-table repository for Vorgang rows. Instead of a bulk update, it saves each changed row
 * separately through the Vorgang control class and direct SQL. On Saving, it first merges new
 * dated rows into matching planned rows, then walks a snapshot of all rows: added and modified
 * rows are saved and their extra columns written by a parameterised GBVorgang update, while
 * deleted rows get document checks and dependent-record cleanup. After each row the connector's
 * transaction is committed and a new one begun. Documents the user chose to drop are queued in
 * deleteDokumente and deleted in OnSaved if no Vorgang references them; the queue is cleared when
 * saving starts and after Saved.
 */
namespace VELVORA.GEObüro.Vorgangs.Dal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.Linq;
    using VELVORA.Core.Contracts;
    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Data;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.Contracts.Dokumente;
    using VELVORA.GEObüro.Data.Models;
    using VELVORA.GEObüro.Data.OleDb;
    using VELVORA.GEObüro.Dokumente;

    public class VorgangsRepository : DataTableRepository
    {
        /// <summary>
        /// Raised after a Druckliste entry has been removed while confirming a Vorgang deletion.
        /// </summary>
        public event EventHandler DruckeintragDeleted;
        /// <summary>
        /// Lower-cased GBVorgang column names, loaded once; UpdateGBVorgang writes only the table
        /// columns found in this list.
        /// </summary>
        private readonly List<string> vorgangsSpaltenNamenLower = new List<string>();
        /// <summary>
        /// The part after its last '#', with underscores turned into spaces, becomes the error
        /// message title passed to Vorgang.Save.
        /// </summary>
        private readonly string fkColumnName;
        private readonly IDokumentRepository dokumentRepository;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        /// <summary>
        /// Null whenever no document is queued; it is created by the first AddDokumentToDelete
        /// call.
        /// </summary>
        private List<int> deleteDokumente;
        private readonly IGBZugriffsrecht druckListeZugriffsrecht;
        private readonly VorgangsQuery vorgangsQuery;

        public VorgangsRepository(string fkColumnName, IDbConnector connector, VorgangsQuery query,
            IDokumentRepository dokumentRepository, IGBZugriffsrecht druckListeZugriffsrecht, Lazy<IUserCommunicator> userCommunicator)
            : base(connector, query)
        {
            vorgangsQuery = query;
            this.druckListeZugriffsrecht = druckListeZugriffsrecht;
            this.Saving += this.AuftragsVorgangsRepository_Saving;
            this.Saved += this.AuftragsVorgangsRepository_Saved;
            this.fkColumnName = fkColumnName;
            this.dokumentRepository = dokumentRepository;
            this.userCommunicator = userCommunicator;
        }

        public void SetTableLoadLimit(int limit)
        {
            this.vorgangsQuery.TableLoadLimit = limit;
        }

        public void DeactivateLoadLimit()
        {
            this.vorgangsQuery.TableLoadLimit = null;
        }

        protected override void OnLoaded()
        {
            // Read-only columns are skipped by UpdateGBVorgang, so the parent link and Gesendet_am
            // (only when that column exists) are never written by it.
            this.DataTable.Columns["#Vorgang#Übergeordnet"].ReadOnly = true;
            if (this.dataTable.Columns.Contains("Gesendet_am"))
            {
                this.DataTable.Columns["Gesendet_am"].ReadOnly = true;
            }
        }

        public string GetVorgangsartNameForVorgang(int id)
        {
            string result = null;
            // Stays null when no row with this id is in the table; in that case no name lookup is
            // made and null is returned.
            int? vorgangsart = (int?)this.GetValueForVorgang(id, "#Vorgangsart");
            if (vorgangsart.HasValue)
            {
                result = new VorgangsartRepository(this.connector).GetNameFrom(vorgangsart.Value);
            }
            return result;
        }

        public DateTime? GetDatumForVorgang(int id)
        {
            return this.GetValueForVorgang(id, "Datum") as DateTime?;
        }

        private object GetValueForVorgang(int id, string fieldName)
        {
            object result = null;
            // Deleted rows are included so that the name and date of a Vorgang being deleted can
            // still be shown. For those rows the Original version is read, because a deleted row
            // has no Current version.
            DataRow[] vorgang = this.DataTable.Select(string.Format("ID={0}", id), null, DataViewRowState.CurrentRows | DataViewRowState.Deleted);
            if (vorgang.Length != 0)
            {
                DataRow mainRow = vorgang[0];
                result = mainRow.RowState == DataRowState.Deleted ?
                    mainRow[fieldName, System.Data.DataRowVersion.Original] : mainRow[fieldName];
            }
            return result;
        }

        public int[] GetDeletedVorgangsIdsWithNebenkosten()
        {
            // Returns null rather than an empty array when nothing is deleted. Otherwise returns
            // the deleted ids referenced in GBNebenkosten, one entry per Nebenkosten row, so an id
            // can appear more than once.
            int[] vorgangsIds = this.GetDeletedVorgangsIds();
            if (vorgangsIds.Length == 0)
            {
                return null;
            }
            return this.GetVorgangsIdsWithNebenkosten(vorgangsIds);
        }

        private int[] GetVorgangsIdsWithNebenkosten(int[] vorgangsIds)
        {
            List<int> vorgangsIdsWithNebenkosten = new List<int>();
            string vorgangsIdsString = string.Join(",", vorgangsIds);
            string sql = $@"
select #Vorgang
from GBNebenkosten
where #Vorgang in ({vorgangsIdsString})
";
            using (OleDbCommand cmd = GBDB.Instance.CreateCommand(sql))
            using (OleDbDataReader reader = cmd.ExecuteReader())
            while (reader.Read())
            {
                vorgangsIdsWithNebenkosten.Add((int)reader[0]);
            }
            return vorgangsIdsWithNebenkosten.ToArray();
        }

        public int[] GetDeletedVorgangsIds()
        {
            List<int> ids = new List<int>();
            foreach (DataRow row in this.DataTable.Rows)
            {
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                {
                    // The Original version is required here, since a deleted row's current values
                    // cannot be read.
                    ids.Add((int)row["ID", DataRowVersion.Original]);
                }
            }
            return ids.ToArray();
        }

        public void DetachNebenkostenFromVorgang(int id)
        {
            // Keeps the Nebenkosten rows and only clears their link; DeleteNebenkostenForVorgang
            // removes them instead.
            string sql = $@"
update GBNebenkosten
set #Vorgang=null
where #Vorgang={id}
";
            GBDB.Instance.ExecuteNonQuery(sql);
        }

        public void DeleteNebenkostenForVorgang(int id)
        {
            string sql = $@"
delete from GBNebenkosten
where #Vorgang ={id}
";
            GBDB.Instance.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// Spaltenreihenfolge ändern
        /// </summary>
        protected override void OnInitialized()
        {
            this.DataTable.Columns["#Dokument"].SetOrdinal(0);

            this.DataTable.Columns["EditDatum"].SetOrdinal(1);
            // DateTime.Now is evaluated once here, so every new row defaults to the initialization
            // time, not to its own creation time.
            this.DataTable.Columns["EditDatum"].DefaultValue = DateTime.Now;

            this.DataTable.Columns["#VorgangsStatus"].SetOrdinal(7);

            // Each SetOrdinal call shifts the columns between the old and new position. A later
            // call to the same ordinal therefore takes that slot, and the earlier column ends up
            // beside it; the same applies to Betrag and Gezahlt.
            this.DataTable.Columns["#Vorgangsart"].SetOrdinal(7);

            this.DataTable.Columns["Gezahlt"].SetOrdinal(11);
            this.DataTable.Columns["Betrag"].SetOrdinal(11);

            base.OnInitialized();
            // Runs after base initialization so that the column list is filled before the first
            // save uses it.
            this.FillSpaltenNamen();
        }

        private void AuftragsVorgangsRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            // Runs before the loop below. Added rows deleted in that step leave the table
            // outright, so the loop never sees them, and the planned row that was given a date is
            // then saved as a changed row.
            this.RemoveEqualAddedRows();

            this.ResetDokumenteToDelete();

            // Vorgänge, die in einer äußeren Transaktion gespeichert wurden, müssen wieder freigegeben werden.
            // Deshalb werden sie zum einzelnen Speichern committed.
            foreach (DataRow row in this.DataTable.Rows.Cast<DataRow>().ToList())
            {
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        this.AddVorgang(row);
                        break;
                    case DataRowState.Deleted:
                        {
                            var vorgangsId = (int)row["ID", DataRowVersion.Original];
                            // Is true only when the user cancels the question; RejectChanges then
                            // restores the row. The commit and new transaction below follow in
                            // either case.
                            bool rejectedByDokumentExistingCheck = CheckForDokumenteToDelete(vorgangsId);
                            if (rejectedByDokumentExistingCheck)
                            {
                                row.RejectChanges();
                            }
                            else
                            {
                                this.DeleteVorgang(row);
                            }
                            // Deleted rows skip UpdateGBVorgang and AcceptChanges, so they stay
                            // Deleted in the table unless DeleteVorgang has already accepted them.
                            this.connector.CommitTransaction();
                            this.connector.BeginTransaction();
                            continue;
                        }
                    case DataRowState.Modified:
                        this.ModifyVorgang(row);
                        break;
                    // Unchanged rows cause no SQL and no commit.
                    default:
                        continue;
                }

                // AddVorgang setzt den Benutzer.
                // Bei einem Vorgang ohne Datum sind daher die Zeiten nicht korrekt, weil sie erst nach AddVorgang verwendet werden können.
                // Sollte Genaues bei einem vorhandenen Datum nicht korrekt sein, so kann die Reihenfolge untereinander vertauscht werden.
                this.UpdateGBVorgang(row);

                // fix certain changes regardless of accepting the change
                row.AcceptChanges();

                // Einzelnes Speichern der Zeile
                this.connector.CommitTransaction();
                // This pair expects a transaction to be open on the connector when Saving starts,
                // and it leaves a fresh one open for whatever follows.
                this.connector.BeginTransaction();
            }
        }

        private bool CheckForDokumenteToDelete(int vorgangsId)
        {
            // The checks run in order: a linked document, an existing Druckliste entry, then the
            // user's answer. Yes queues the document, and also removes its Druckliste entry if
            // deletion is permitted, and returns false. No returns false, so the Vorgang is
            // deleted but the document stays. Cancel (null) returns true.
            int? dokumentId = this.GetDokumentId(vorgangsId);
            if(!dokumentId.HasValue)
            {
                return false;
            }
            if (this.dokumentRepository.ExistDruckeintragFor(dokumentId.Value) == false)
            {
                return false;
            }

            bool? removeDokument = this.userCommunicator.Value.Question(
                "Vorgang löschen",
                $@"Es existiert ein verknüpftes Dokument zu dem gelöschten Vorgang {VorgangToString(vorgangsId)}.
Soll das Dokument '{this.dokumentRepository.GetFileNameFor(dokumentId.Value)}' aus der Druckliste entfernt werden?",
                true);
            if (removeDokument == true)
            {
                // The document is queued even without the right to delete the Druckliste entry;
                // DeleteDokumente later skips it while any Vorgang still references it.
                AddDokumentToDelete(dokumentId.Value);

                if (this.druckListeZugriffsrecht.Löschen.Erlaubt)
                {
                    this.dokumentRepository.DeleteDruckeintragFor(dokumentId.Value);
                    this.OnDruckeintragDeleted();
                }
            }

            return removeDokument == null;
        }

        private void OnDruckeintragDeleted()
        {
            this.DruckeintragDeleted?.Invoke(this, EventArgs.Empty);
        }

        public string VorgangToString(int vorgangsId)
        {
            string typeName = this.GetVorgangsartNameForVorgang(vorgangsId);
            DateTime? vdate = this.GetDatumForVorgang(vorgangsId);
            // Gives the quoted type name followed by " vom " and the short date in the current
            // culture, or only the quoted name when there is no date.
            string date = vdate.HasValue ? $@" vom {vdate.Value.ToShortDateString()}" : string.Empty;

            return $"'{typeName}'{date}";
        }

        private void AuftragsVorgangsRepository_Saved(object sender, EventArgs e)
        {
            //Private deleteDokumente-Liste freigeben
            this.ResetDokumenteToDelete();
        }

        protected override void OnSaved()
        {
            // Queued documents are deleted before base.OnSaved runs.
            this.DeleteDokumente();
            base.OnSaved();
        }

        private void DeleteDokumente()
        {
            if (deleteDokumente == null)
                return;

            // Distinct makes sure a document queued twice is deleted once. Documents still
            // referenced by any GBVorgang row are kept.
            foreach (int id in deleteDokumente.Distinct().Where(d => !this.HasDokumentVorgang(d)))
            {
                DokumentenManagement.Instance.Delete(id);
            }
            this.ResetDokumenteToDelete();
        }

        private void AddDokumentToDelete(int dokumentId)
        {
            if (deleteDokumente == null)
                this.deleteDokumente = new List<int>();

            deleteDokumente.Add(dokumentId);
        }

        private void ResetDokumenteToDelete()
        {
            deleteDokumente = null;
        }

        private void AddVorgang(DataRow row)
        {
            VorgangsItem vorgang = new VorgangsItem(row);

            // A fresh Vorgang object is filled from the row. Datum is used if present; otherwise
            // EditDatum is used, but only when the Vorgang is not planned. Missing Frist and Ende
            // become DateTimeNotSet, and a missing user becomes the logged-in GBForm.UserID.
            Windows.Forms.Controls.Vorgang controlVorgang = new Windows.Forms.Controls.Vorgang(null);
            controlVorgang.VorgangsartId = vorgang.Vorgangsart;

            if (vorgang.Datum != null)
            {
                controlVorgang.SetDatumMitZeit(vorgang.Datum.Value);
            }
            else
            {
                if (vorgang.Geplant == null && vorgang.EditDatum != null)
                {
                    controlVorgang.SetDatumMitZeit(vorgang.EditDatum.Value);
                }
            }

            controlVorgang.Frist = vorgang.Frist ?? Windows.Forms.Controls.Vorgang.DateTimeNotSet;
            controlVorgang.Ende = vorgang.Ende ?? Windows.Forms.Controls.Vorgang.DateTimeNotSet;
            if (vorgang.Geplant != null)
            {
                controlVorgang.Geplant = vorgang.Geplant.Value;
            }
            controlVorgang.Bemerkung = vorgang.Bemerkung;
            if (vorgang.Dokument != null)
            {
                controlVorgang.DokumentId = vorgang.Dokument.Value;
            }

            if (vorgang.Auftrag != null)
            {
                controlVorgang.AuftragId = vorgang.Auftrag.Value;
            }
            if (vorgang.Adresse != null)
            {
                controlVorgang.AdresseId = vorgang.Adresse.Value;
            }
            controlVorgang.BenutzerId = vorgang.Benutzer ?? Windows.Forms.GBForm.UserID;
            
            string errorMessageTitle = GetErrorMessageTitle();
            int vorgangId = controlVorgang.Save(row, errorMessageTitle);
            // The saved id is written back only when no row in the table already carries it, so no
            // two rows end up with the same ID.
            if (this.DataTable.Select(string.Format("ID={0}", vorgangId)).Length == 0)
            {
                row["ID"] = vorgangId;
            }
        }

        private string GetErrorMessageTitle()
        {
            // "#Auftrag" gives "Auftrag". A name without '#' gives index -1 + 1 = 0, so the whole
            // name is used, e.g. "Kunden_Auftrag" becomes "Kunden Auftrag".
            int startIndex = fkColumnName.LastIndexOf('#') + 1;
            return this.fkColumnName.Substring(startIndex).Replace('_', ' ');
        }

        private void DeleteVorgang(DataRow row)
        {
            int vorgangsId = (int)row["ID", DataRowVersion.Original];

            // Connected appointments are removed for every deleted Vorgang, before any of the
            // branches below.
            Windows.Forms.Controls.Vorgang.DeleteConnectedAppointments(vorgangsId, connector);

            // The branches below are exclusive and are tried in order: follow-up types 6 to 9 with
            // a parent and a date, then planned rows without a date, then type 256.
            bool datum_isNull = row["Datum", DataRowVersion.Original] is DBNull;

            // A dated follow-up Vorgang of type 6 to 9 with a parent also removes the parent invoice's
            // type 4 bookings on the same day. Datum must be set here, because the cast throws on
            // DBNull.
            if ((int)row["#Vorgangsart", DataRowVersion.Original] >= 6 && (int)row["#Vorgangsart", DataRowVersion.Original] <= 9 &&
                row["#Vorgang#übergeordnet", DataRowVersion.Original] is int && !datum_isNull)
            {
                //Es soll ein durchzuführender Folgevorgang gelöscht werden -> evtl. Rechnungsposition auch löschen
                string datum = ((DateTime)row["Datum", DataRowVersion.Original]).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                // Example: a Datum on some day becomes yyyyMMdd, and bookings from that midnight
                // up to the next midnight are matched. The "=" against the subquery requires that
                // at most one invoice belongs to the parent Vorgang.
                string sql = $@"
delete gbbuchung
where datum>='{datum}' and datum<dateadd(dd,1,'{datum}') and #buchungsart=4
	and #rechnung=(
		select id
		from gbrechnung
		where #vorgang={row["#Vorgang#übergeordnet", DataRowVersion.Original]}
	)";
                this.connector.ExecuteNonQuery(
                    sql);
            }
            else if (datum_isNull)
            {
                // geplanten Vorgang löschen
                // teilweise führt der nachfolgende Code zum Fehler,
                // dadurch entstehen unlöschbare Vorgänge
                try
                {
                    // Any exception here is ignored. On success, AcceptChanges takes the deleted
                    // row out of the table.
                    this.connector.ExecuteNonQuery("delete from gbvorgang where ID = " + vorgangsId.ToString());
                    row.AcceptChanges();
                }
                catch { }
            }
            else if ((int)row["#Vorgangsart", DataRowVersion.Original] == 256) //Vorgangsart = Angebot
            {
                string sql = "delete gbangebot where #vorgang=" + vorgangsId.ToString();
                this.connector.ExecuteNonQuery(
                    sql);
            }

            if (!datum_isNull)
            {
                // The cleanup of child type 10004 Vorgänge and their documents runs only for dated
                // Vorgänge.
                DeleteXDRUVorgänge(vorgangsId);
            }
        }

        private void ModifyVorgang(DataRow row)
        {
            VorgangsItem vorgang = new VorgangsItem(row);
            Windows.Forms.Controls.Vorgang controlVorgang = new Windows.Forms.Controls.Vorgang(vorgang.Id, null);
            // Changes are applied only when the stored Auftrag equals the row's Auftrag or there
            // is no parent Vorgang; a null Auftrag never counts as equal. Otherwise RejectChanges
            // restores the row. Because that row is no longer Modified, the caller's
            // UpdateGBVorgang then writes every eligible column with its restored value.
            if (controlVorgang.AuftragId.Equals(vorgang.Auftrag) || controlVorgang.VorgangÜbergeordnet == 0)
            {
                controlVorgang.VorgangsartId = vorgang.Vorgangsart;
                controlVorgang.AuftragId = vorgang.Auftrag ?? 0;
                controlVorgang.AdresseId = vorgang.Adresse ?? 0;
                if (vorgang.Datum != null)
                {
                    controlVorgang.SetDatumMitZeit(vorgang.Datum.Value);
                }
                else
                {
                    // The planned time is replaced, or reset to DateTimeNotSet, only when the row
                    // has no Datum.
                    controlVorgang.Geplant = vorgang.Geplant ?? Windows.Forms.Controls.Vorgang.DateTimeNotSet;
                }
                controlVorgang.Frist = vorgang.Frist ?? Windows.Forms.Controls.Vorgang.DateTimeNotSet;
                controlVorgang.Ende = vorgang.Ende ?? Windows.Forms.Controls.Vorgang.DateTimeNotSet;
                controlVorgang.Bemerkung = vorgang.Bemerkung;
                if (vorgang.Dokument != null)
                {
                    controlVorgang.DokumentId = vorgang.Dokument.Value;
                }
                // A missing user becomes -1 here, whereas AddVorgang falls back to the logged-in
                // user.
                controlVorgang.BenutzerId = vorgang.Benutzer ?? -1;

                string errorMessageTitle = GetErrorMessageTitle();
                controlVorgang.Save(row, errorMessageTitle);
            }
            else
            {
                row.RejectChanges();
            }
        }

        private void DeleteXDRUVorgänge(int vorgangsId)
        {
            // The statements run in this order: document info of child type 10004 Vorgänge, then
            // those Vorgänge, then any GBDokument no longer referenced by a Vorgang, a Druckliste
            // or a document info row. The last query depends on the first two having removed the
            // references, and it covers the whole table, not only this Vorgang's documents.
            string sqlDeleteDokumentInfo = $@"
DELETE GBDokumentInfo
WHERE #Dokument IN (
	SELECT #Dokument
	FROM GBVorgang WITH (NOLOCK)
	where #vorgang#übergeordnet={vorgangsId} AND #Vorgangsart={10004}
);";

            string sqlDeleteVorgang = $@"
delete GBVorgang
where #vorgang#übergeordnet={vorgangsId} AND #Vorgangsart={10004};
";

            // try to delete a Dokument that are no longer referenced by a Vorgang AND is NOT in the druckliste
            // because deleting from the druckliste is handled elsewhere.
            string sqlDeleteDokument = @"
DELETE GBDokument
FROM GBDokument WITH (NOLOCK)
left join GBVorgang WITH (NOLOCK) ON GBVorgang.#Dokument = GBDokument.ID
left JOIN GBDruckliste WITH (NOLOCK) ON GBDruckliste.#Dokument = GBDokument.ID
left JOIN GBDokumentInfo WITH (NOLOCK) ON GBDokumentInfo.#Dokument = GBDokument.ID
WHERE GBVorgang.ID is NULL AND GBDruckliste.ID IS NULL AND GBDokumentInfo.ID IS NULL;
";

            GBDB.Instance.ExecuteNonQuery(sqlDeleteDokumentInfo);
            GBDB.Instance.ExecuteNonQuery(sqlDeleteVorgang);
            GBDB.Instance.ExecuteNonQuery(sqlDeleteDokument);
        }

        private int? GetDokumentId(int vorgangsId)
        {
            string selectCommand = $@"
SELECT TOP 1 GBVorgang.#Dokument
FROM GBVorgang WITH (NOLOCK)
WHERE GBVorgang.ID={vorgangsId}
";
            // Null when the Vorgang does not exist or has no document.
            return this.connector.ExecuteScalar<int?>(selectCommand);
        }

        private void UpdateGBVorgang(DataRow row)
        {
            // Only columns after #Vorgang#übergeordnet and before _DatumNull, or up to the last
            // column, are considered. If the parent column is missing, IndexOf gives -1 and the
            // range starts at the first column.
            int index = row.Table.Columns.IndexOf("#Vorgang#übergeordnet") + 1;
            int indexEnd = row.Table.Columns.IndexOf("_DatumNull");
            if (indexEnd < 0)
            {
                indexEnd = row.Table.Columns.Count;
            }

            string sql = string.Empty;
            var parameters = new List<OleDbParameter>();
            for (int i = index; i < indexEnd; i++)
            {
                DataColumn column = row.Table.Columns[i];
                string colName = column.ColumnName;
                if (column.ReadOnly == false && vorgangsSpaltenNamenLower.Contains((colName.ToLower())))
                {
                    // Added rows write every eligible column. Modified rows write only changed
                    // values. The short-circuit keeps the Original version from being read on rows
                    // that have none.
                    if (row.RowState != DataRowState.Modified || !row[column, DataRowVersion.Current].Equals(row[column, DataRowVersion.Original]))
                    {
                        if (sql.Length > 0)
                            sql += ", ";
                        // OleDb parameters are positional. For example, changes to Bemerkung and
                        // Frist give "Bemerkung=?, Frist=?" with the two parameters added in the
                        // same order.
                        sql = sql + colName + "=?";

                        parameters.Add(GBDB.Instance.CreateParameter(row[row.Table.Columns[i]]));
                    }
                }
            }

            if (sql.Length > 0)
            {
                OleDbCommand cmd = GBDB.Instance.CreateCommand(string.Format("update GBVorgang set {0} where ID={1}", sql,
                    row["ID"]));
                cmd.Parameters.AddRange(parameters.ToArray());
                // Any result other than exactly one affected row, for example when the Vorgang no
                // longer exists, throws DBConcurrencyException.
                if (cmd.ExecuteNonQuery() != 1)
                {
                    throw new DBConcurrencyException();
                }
            }
        }

        private bool HasDokumentVorgang(int dokumentId)
        {
            string selectCommand = $@"select ID from GBVorgang where #Dokument={dokumentId}";
            return this.connector.ExecuteScalar<int?>(selectCommand).HasValue;
        }

        private void RemoveEqualAddedRows()
        {
            // Each new dated, unplanned row is matched against the rows that are still planned,
            // with the same type and the same Auftrag and Adresse when those are set, e.g. "Datum
            // is null and [#Vorgangsart] = 5 and [#Auftrag] = 12". The earliest planned match,
            // sorted by geplant, gets the current time as Datum, and the new row is dropped.
            DataRow[] rows = this.DataTable.Select("Datum is not null and geplant is null", "", DataViewRowState.Added);
            foreach (DataRow row in rows)
            {
                string condition = this.GetGeplanteVorgängeConditionFor(row);
                DataRow[] geplant = this.DataTable.Select(condition, "geplant");
                if (geplant.Length > 0)
                {
                    geplant[0]["Datum"] = DateTime.Now;
                    row.Delete();
                }
            }
        }

        private string GetGeplanteVorgängeConditionFor(DataRow row)
        {
            string result = $"Datum is null and [#Vorgangsart] = {row["#Vorgangsart"]}";
            if (row["#Auftrag"] is int)
            {
                result += $" and [#Auftrag] = {row["#Auftrag"]}";
            }

            if (row["#Adresse"] is int)
            {
                result += $" and [#Adresse] = {row["#Adresse"]}";
            }

            return result;
        }

        private void FillSpaltenNamen()
        {
            // With no row of ID -1, the query returns only the column set, which is read once per
            // repository instance.
            if (this.vorgangsSpaltenNamenLower.Count == 0) // Spaltennamen werden nur einmal beschafft
            {
                using (var adapter = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBVorgang WHERE ID = -1"))
                {
                    var table = new DataTable();
                    adapter.Fill(table);
                    foreach (DataColumn c in table.Columns)
                    {
                        this.vorgangsSpaltenNamenLower.Add(c.ColumnName.ToLower());
                    }
                }
            }
        }
    }
}
