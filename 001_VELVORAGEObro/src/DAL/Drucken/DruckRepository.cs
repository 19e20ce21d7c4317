/*
 * Marks and unmarks print-list entries for this computer and the selected user. The host name is
 * read once in the constructor and identifies this computer in every update and count. UserId
 * forwards to the query's SelectedUserId, so a change affects both the next load and every
 * statement here. Apart from OnLoaded, which fills in an empty result, the methods run SQL
 * directly through the connector instead of changing the loaded table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Queries;
using VELVORA.GEObüro.Contracts;
using MultiLang;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL.Drucken
{
	public class DruckRepository : DataRowItemRepository<DruckItem, IDruckItem>, IDruckRepository
	{
		private readonly string host;
		
		public int UserId
		{
			get => DruckQuery.SelectedUserId;
			set
			{
				// Assigning the same id again leaves the query untouched.
				if (UserId == value) return;
				DruckQuery.SelectedUserId = value;
			}
		}
		private DruckQuery DruckQuery => (DruckQuery)base.Query;

		public DruckRepository(VELVORA.Core.Contracts.Data.IDbConnector connector, DruckQuery query)
			: base(connector, query)
		{
			host = Druck.GetHost();
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// The column is made nullable because a null drucken is how DruckItem stores the
			// deferred and failed states.
			DataTable.Columns["drucken"].AllowDBNull = true;
			// For an empty result, one placeholder row is added with localized text and a null
			// Datum, which DruckItem reports as DruckStatus.Ohne. AcceptChanges marks the row
			// Unchanged, so saving through a data adapter does not insert it.
			if (DataTable.Rows.Count == 0)
			{
				DataRow row = DataTable.NewRow();
				row["DokumentName"] = ml.ml_string(2623, "<keine Druckaufträge>");
				row["Datum"] = System.DBNull.Value;
				DataTable.Rows.Add(row);
				DataTable.AcceptChanges();
			}
		}

		/// <summary>
		/// This only sets fields on the in-memory item. They reach the database when the row is
		/// saved.
		/// </summary>
		public void MarkForPrint(IDruckItem item)
		{
			item.Host = host;
			item.DruckStatus = DruckStatus.Bereit;
			item.DruckDatum = DateTime.Now;
			item.DruckBenutzerId = DruckQuery.SelectedUserId;
		}

		public void MarkForPrint(IEnumerable<int> drucklisteIds)
		{
			var drucklisteIdWhere = GetDrucklisteIdWhereFor(drucklisteIds);

			// Host and user id fill the two ? placeholders in that order. The ids are written into
			// the IN list as literals.
			var sql = $@"
UPDATE GBDruckliste
SET DruckHost=?, drucken=1, DruckStart={DbDate.GetDateTime2}, #Benutzer#Übergeben_von=?
WHERE {drucklisteIdWhere}";

			connector.ExecuteNonQuery(sql, host, DruckQuery.SelectedUserId);
		}

		/// <summary>
		/// Moves every marked job (drucken not 0, host already set) of the selected user to this
		/// computer.
		/// </summary>
		public void ResetHostForUser()
		{
			var sql =
$@"
UPDATE GBDruckliste
SET DruckHost=?
WHERE [#Benutzer#Übergeben_von]={DruckQuery.SelectedUserId} AND drucken<>0 AND DruckHost IS NOT NULL";

			connector.ExecuteNonQuery(sql, host);
		}

		/// <summary>
		/// The statement does not filter on DruckHost, so it clears the user's marks no matter
		/// which computer set them. Passing ids narrows it to those entries.
		/// </summary>
		public void RemoveAllPrintMarksForHost(IEnumerable<int> drucklisteIds = null)
		{
			var sql =
$@"/* RemoveAllPrintMarksForHost */
UPDATE GBDruckliste
SET DruckHost=NULL, DruckStart=NULL, #Benutzer#Übergeben_von=NULL
WHERE [#Benutzer#Übergeben_von]={DruckQuery.SelectedUserId} AND drucken <> 0";

			if (drucklisteIds != null)
			{
				sql += " AND " + GetDrucklisteIdWhereFor(drucklisteIds);
			}

			connector.ExecuteNonQuery(sql);
		}

		private string GetDrucklisteIdWhereFor(IEnumerable<int> drucklisteIds)
		{
			var ids = string.Join(",", drucklisteIds);
			var drucklisteIdWhere = "GBDruckliste.ID IN(" + ids + ")";

			return drucklisteIdWhere;
		}

		public IEnumerable<KeyValuePair<int, string>> GetUsers()
		{
			var users = new List<KeyValuePair<int, string>>();

			// The OR joins GEObüroUserId to every print-list row, so that user is listed even
			// without jobs of their own, as long as GBDruckliste has at least one row. DISTINCT
			// removes the repeats this join produces.
			var select = 
$@"/* GetUsers */
select distinct GBBenutzer.ID, GBBenutzer.Kurzname 
from GBDruckliste WITH (NOLOCK)
inner join GBBenutzer on GBDruckliste.[#Benutzer] = GBBenutzer.ID or GBBenutzer.ID = {DruckQuery.GEObüroUserId}";

			using (var command = connector.CreateCommand(select))
			using (var dr = command.ExecuteReader())
			{
				while (dr.Read())
				{
					var user = new KeyValuePair<int, string>((int)dr["ID"], (string)dr["Kurzname"]);
					users.Add(user);
				}
			}
			return users;
		}

		/// <summary>
		/// Counts the selected user's marked jobs that another computer holds.
		/// </summary>
		public bool ExistActivePrintJobsForUser()
		{
			var sql = 
$@"/* ExistActivePrintJobsForUser */
SELECT Count(ID) Anzahl
FROM GBDruckliste WITH (NOLOCK)
WHERE DruckHost<>? AND DruckHost IS NOT NULL AND [#Benutzer#Übergeben_von]={DruckQuery.SelectedUserId} AND drucken<>0";
			var count = connector.ExecuteScalar<int>(sql, host);
			return count > 0;
		}

		/// <summary>
		/// Counts jobs that this computer has marked ready for the selected user.
		/// </summary>
		public bool ExistActivePrintMarks()
		{
			var sql = 
$@"/* ExistActivePrintMarks */
SELECT Count(ID) Anzahl
FROM GBDruckliste WITH (NOLOCK)
WHERE DruckHost = ? AND [#Benutzer#Übergeben_von]={DruckQuery.SelectedUserId} AND drucken=1";

			return connector.ExecuteScalar<int>(sql, host) > 0;
		}
	}
}
