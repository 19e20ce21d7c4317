/*
 * Holds the grid rows loaded by GrenztermineQuery. When an Auftrag is chosen it fills in the row's
 * Ort, Mitarbeiter and Bearbeiter, and it stores new rows as Vorgänge through the injected
 * factory. It also writes the chosen Mitarbeiter back to GBAuftrag and closes Vorgänge with their
 * child Vorgänge, either automatically or on request. SaveNeueGrenztermine accepts the changes of
 * the rows it saves, so SaveÖbVIs only sees those new rows as added if it runs first.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
    public class GrenztermineRepository : DataRowItemRepository<GrenztermineItem, IGrenztermineItem>
    {
        public GrenztermineQuery GrenztermineQuery
        {
            get
            {
                return (GrenztermineQuery)Query;
            }
        }

        /// <summary>
        /// The Vorgangsart default is only applied when the table has a column of exactly this
        /// name.
        /// </summary>
        private readonly string vorgangsartColumnName = "_Vorgangsart";
        private readonly Func<int> getUserId;
        private readonly Func<bool> getAutoClose;
        /// <summary>
        /// Called with null to create a new Vorgang and with an id to load an existing one.
        /// </summary>
        private readonly Func<int?, IVorgang> erzeugeVorgang;
        private readonly Action<int> deleteConnectetAppointments;
        private readonly Action<int> deleteVorgangÜbergeordnet;

        public GrenztermineRepository(IDbConnector connector, GrenztermineQuery query,
            Func<int> getUserId,
            Func<bool> getAutoClose,
            Func<int?, IVorgang> erzeugeVorgang,
            Action<int> deleteConnectetAppointments,
            Action<int> deleteVorgangÜbergeordnet)
            : base(connector, query)
        {
            this.deleteVorgangÜbergeordnet = deleteVorgangÜbergeordnet;
            this.deleteConnectetAppointments = deleteConnectetAppointments;
            this.getUserId = getUserId;
            this.erzeugeVorgang = erzeugeVorgang;
            this.getAutoClose = getAutoClose;
            AutoDefaultValues = true;
            SetDefaultValue = SetDefaultValueForColumns;
            // Hooked here so that choosing an Auftrag in any row fills in its dependent columns.
            DataTable.ColumnChanged += DataTable_ColumnChanged;
        }

        /// <summary>
        /// Answers false for Datum and #Mitarbeiter#VorOrtTermin and true for every other column,
        /// and is passed to the base as the SetDefaultValue callback.
        /// </summary>
        private bool SetDefaultValueForColumns(DataRow row, DataColumn column)
        {
            return column.ColumnName != "Datum" && column.ColumnName != "#Mitarbeiter#VorOrtTermin";
        }

        private void DataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            // Writing Ort, Mitarbeiter and Bearbeiter raises ColumnChanged again, but those
            // columns fail this check, so the handler does not repeat.
            if (SpalteIstAuftragUndNichtNull(e))
            {
                object auftragId = e.Row["#Auftrag"];
                string sql =
$@"
select
	Lage,
	#Mitarbeiter#VorOrtTermin
from GBAuftrag
where ID = {auftragId}";
                using (OleDbCommand command = connector.CreateCommand(sql))
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        CopyOrtAndMitarbeiterToRow(e.Row, dr);
                    }

                    // The Bearbeiter is set to the current user even when no GBAuftrag row
                    // matched.
                    SetBenutzerToRow(e);
                }
            }
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Runs after the base load, so the Status default and the writable ID apply to the
            // freshly built table.
            SetInitialDefaultValues();
            Prepare_SaveNeueGrenztermine();
        }

        private void Prepare_SaveNeueGrenztermine()
        {
            // Made writable so SaveNeueGrenztermine can store the id returned for each new
            // Vorgang.
            dataTable.Columns["ID"].ReadOnly = false;
        }

        public void SaveÖbVIs()
        {
            foreach (DataRow dr in DataTable.Rows)
            {
                if (IsRowAddedOrModified(dr))
                {
                    var item = new GrenztermineItem(dr);
                    UpdateGBAuftrag(item);
                }
            }
        }

        private bool IsRowAddedOrModified(DataRow row)
        {
            return IsRowAdded(row) || row.RowState == DataRowState.Modified;
        }

        private bool IsRowDeleted(DataRow row)
        {
            return row.RowState == DataRowState.Deleted;
        }

        private bool IsRowAdded(DataRow dr)
        {
            return dr.RowState == DataRowState.Added;
        }

        private void UpdateGBAuftrag(IGrenztermineItem item)
        {
            // A null Öbvi becomes SQL NULL. The on-site Mitarbeiter is always overwritten, but
            // #Mitarbeiter#verantwortlich is filled only while empty. Example: Öbvi 12 with no
            // responsible person sets both columns to 12.
            string mitarbeiterOuterHjvi = item.Öbvi?.ToString() ?? "NULL";
			string sql =
$@"
update GBAuftrag
set #Mitarbeiter#VorOrtTermin = {mitarbeiterOuterHjvi},
		#Mitarbeiter#verantwortlich = case when #Mitarbeiter#verantwortlich is null then {mitarbeiterOuterHjvi}
										else #Mitarbeiter#verantwortlich end
where ID = {item.AuftragId}";
            connector.ExecuteNonQuery(sql);
        }

        public void SaveNeueGrenztermine()
        {
            foreach (DataRow dr in DataTable.Rows)
            {
                if (IsRowAdded(dr))
                {
                    var item = new GrenztermineItem(dr);
                    int vorgangsId = SpeichereNeuenVorgang(item);
                    dr["ID"] = vorgangsId;
                    // Accepting the row turns it from Added to Unchanged, so a later save does not
                    // insert it again.
                    dr.AcceptChanges();
                }
                if (IsRowDeleted(dr))
                {                    
                    // A deleted row's current values cannot be read, so the id comes from the
                    // original version.
                    deleteConnectetAppointments((int)dr["ID", DataRowVersion.Original]);
                    deleteVorgangÜbergeordnet((int)dr["ID", DataRowVersion.Original]);
                }
            }
        }

        /// <summary>
        /// Each .Value throws when its nullable item field is null, so the Vorgangsart, Auftrag,
        /// Datum and Bearbeiter must be set on every new row. The id returned by Save becomes the
        /// row's ID.
        /// </summary>
        private int SpeichereNeuenVorgang(GrenztermineItem item)
        {
            IVorgang vorgang = erzeugeVorgang(null);
            vorgang.VorgangsartId = item.VorgangsartId.Value;
            vorgang.AuftragId = item.AuftragId.Value;
            vorgang.SetDatumMitZeit(item.Datum.Value);
            vorgang.Bemerkung = item.Ort;
            vorgang.BenutzerId = item.BearbeiterId.Value;

            return vorgang.Save();
        }

        private void SetBenutzerToRow(DataColumnChangeEventArgs e)
        {
            e.Row["#Benutzer#Bearbeiter"] = getUserId();
        }

        private void CopyOrtAndMitarbeiterToRow(DataRow row, OleDbDataReader dr)
        {
            // DBNull results leave the row's existing value unchanged.
            if (!(dr.GetValue(0) is DBNull))
            {
                row["Ort"] = dr.GetValue(0);
            }
            if (!(dr.GetValue(1) is DBNull))
            {
                row["#Mitarbeiter#VorOrtTermin"] = dr.GetValue(1);
            }
        }

        private bool SpalteIstAuftragUndNichtNull(DataColumnChangeEventArgs e)
        {
            return e.Column.ColumnName == "#Auftrag" && !(e.Row["#Auftrag"] is DBNull);
        }

        private void SetInitialDefaultValues()
        {
            if (DataTable.Columns.Contains("Status"))
            {
                DataTable.Columns["Status"].DefaultValue = 0;
            }
        }
		
		public void SetDefaultVorgangsart(int vorgangsartId)
		{
			// Zero, negative ids and a missing column all leave the default untouched.
			if (vorgangsartId > 0 && DataTable.Columns.Contains(vorgangsartColumnName))
			{
                DataTable.Columns[vorgangsartColumnName].DefaultValue = vorgangsartId;
			}
		}

        public void AutoCloseVorgänge()
        {
            if(getAutoClose())
            {
                SchließeVorgänge();
            }
        }

        /// <summary>
        /// Selects open on-site Vorgänge dated before now. Their child Vorgänge that have an
        /// #adresse are grouped per address and per "Person…" remark, and none of those groups may
        /// still be open. A group is open when it has no Ende and its Frist is missing or still in
        /// the future. Each group counts with the earlier of Ende and Frist (or whichever is set),
        /// and the parent's Ende is the latest of these. Parents with no addressed child fail the
        /// inner join and are never closed.
        /// </summary>
        private string GetAutoCloseVorgängeSql()
        {
            return
@"
select
	v.ID,
	n.Ende
from GBVorgang v
join GBVorgangsart va on v.#Vorgangsart = va.ID
join (
	select
		id, 
		sum(
			case
				when Ende is null and (frist is null or CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')<Frist)
				then 1
				else 0
			end
		) AnzahlOffene,
		max(
			case
				when ende < frist
				then ende
				else isnull(frist,ende)
			end
		) Ende 
	from (
		select
			gbvorgang.#Vorgang#Übergeordnet id,
			max(gbvorgang.Frist) Frist,
			max(gbvorgang.Ende) Ende
		from gbvorgang 
		join gbvorgang vü on gbvorgang.#Vorgang#übergeordnet = vü.id
		where gbvorgang.#adresse is not null and vü.Ende is null 
		group by
			gbvorgang.#Vorgang#Übergeordnet,
			gbvorgang.#adresse,
			cast(
				case
					when gbvorgang.bemerkung like 'Person%'
					then gbvorgang.bemerkung
					else null
				end as varchar)
	) a
group by id
) n on n.id=v.id
where
Datum<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')
and v.Ende is null
and va.VorOrtTermin = 1
and AnzahlOffene=0";
        }

        private void SchließeVorgänge()
        {
            DataTable dataTable = GetAutoCloseVorgänge();
            ProcessAutoCloseVorgänge(dataTable);
        }

        private void ProcessAutoCloseVorgänge(DataTable dataTable)
        {
            foreach (DataRow dr in dataTable.Rows)
            {
                int vorgangsId = (int)dr[0];
                // Safe to cast, since every group that passes AnzahlOffene=0 has a Frist or an
                // Ende.
                DateTime EndeDatum = (DateTime)dr[1];
                var vorgang = erzeugeVorgang(vorgangsId);
                SpeicherGeschlossenenVorgang(vorgang, EndeDatum);
                // The children receive the parent's Ende after SpeicherGeschlossenenVorgang has
                // clamped it to Datum.
                SchließeUntergeordneteVorgänge(vorgangsId, vorgang.Ende);
            }
        }

        private DataTable GetAutoCloseVorgänge()
        {
            string sql = GetAutoCloseVorgängeSql();
            var dataTable = new DataTable();
            using (OleDbDataAdapter da = connector.CreateDataAdapter(sql))
                da.Fill(dataTable);
            return dataTable;
        }

        private void SchließeUntergeordneteVorgänge(int vorgangsId, DateTime EndeDatum)
        {
            DataTable dataTable = GetUntergeordneteVorgänge(vorgangsId);
            ProcessUntergeordneteVorgänge(EndeDatum, dataTable);
        }

        private void ProcessUntergeordneteVorgänge(DateTime EndeDatum, DataTable dataTable)
        {
            foreach (DataRow dr in dataTable.Rows)
            {
                int untergeordneteVorgangsId = (int)dr[0];
                var vorgang = erzeugeVorgang(untergeordneteVorgangsId);
                // DateTime.MinValue marks an unset Ende, so children that already have one keep
                // it.
                if (vorgang.Ende == DateTime.MinValue)
                {
                    SpeicherGeschlossenenVorgang(vorgang, EndeDatum);
                }
            }
        }

		private DataTable GetUntergeordneteVorgänge(int vorgangsId)
		{
			string sql =
$@"
select ID
from GBVorgang
where #Vorgang#übergeordnet = {vorgangsId}";
			var dataTable = new DataTable();
			using (OleDbDataAdapter da = connector.CreateDataAdapter(sql))
				da.Fill(dataTable);
			return dataTable;
		}

		private void SpeicherGeschlossenenVorgang(IVorgang vorgang, DateTime ende)
		{
			// An end before the Vorgang's Datum is raised to the Datum. For example, a Datum of
			// the 10th with an end of the 8th is saved as the 10th.
			if (ende < vorgang.Datum)
			{
				ende = vorgang.Datum;
			}
			// Cleared before Ende is assigned.
			vorgang.CheckEnde = false;
			vorgang.Ende = ende;
			vorgang.Save();
		}

        /// <summary>
        /// Each item must be an IGrenztermineItem. Only Vorgänge without an Ende are closed, at the
        /// current time, together with their children. The return value counts the Vorgänge closed,
        /// so already-ended items add 0.
        /// </summary>
        public int ProcessSchließeVorgänge(object[] items)
        {
            int anzahlSchließeVorgänge = 0;

            foreach (var item in items)
            {
                int vorgangsId = ((IGrenztermineItem)item).ID;

                var vorgang = erzeugeVorgang(vorgangsId);

                if (vorgang.Ende == DateTime.MinValue)
                {
                    var dt = DateTime.Now;
                    SpeicherGeschlossenenVorgang(vorgang, dt);
                    SchließeUntergeordneteVorgänge(vorgangsId, vorgang.Ende);
                    anzahlSchließeVorgänge++;
                }
            }

            return anzahlSchließeVorgänge;
        }
    }
}
