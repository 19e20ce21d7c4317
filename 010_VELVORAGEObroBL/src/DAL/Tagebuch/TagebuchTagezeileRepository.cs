/*
 * Extends the generic Tagezeile repository for diary lines with two save-related steps. On saving,
 * after the base handling, it renumbers the _Sortierung column of the active rows in table order.
 * ChangeDependencies walks the active rows and, for lines whose original _master is above zero,
 * looks up lines in the database with the same original master, order, activity type, durations
 * and start time. Once the user agrees, it updates or deletes those other Trupp lines to match.
 * When SaveVorgang returns false, a row is skipped if its employee's row has a group other than 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL.Tagezeile;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
	public class TagebuchTagezeileRepository : BaseTagezeileRepository<TagezeileNodeItem, ITagezeileNodeItem>
	{
		/// <summary>
		/// Shared by SetSortColumn and isOnlySortColumnChanged, so a change made only to this
		/// column is not treated as a content change.
		/// </summary>
		private const string sortColumnName = "_Sortierung";

		public TagebuchTagezeileRepository(IDbConnector connector, TagezeileQuery query, MitarbeiterRepository mitarbeiterRepository,
			TätigkeitsartRepository tätigkeitsartRepository, Func<int?, IVorgang> vorgang, Lazy<IUserCommunicator> userCommunicator)
			: base(connector, query, mitarbeiterRepository, tätigkeitsartRepository, vorgang, userCommunicator)
		{
		}

		protected override void OnSaving(OleDbDataAdapter adapter)
		{
			base.OnSaving(adapter);

			// The renumbering runs on every save after the base handling.
			SetSortColumn();
		}

		/// <summary>
		/// Setzt aufsteigend eindeutige Reihenfolgewerte in der Datenbank beim Speichern.
		/// </summary>
		private void SetSortColumn()
		{
			// lokale Tabellen hochzählen (left über order by möglich)
			int sortIndex = 0;

			// Example: three active rows get 0, 1 and 2 whatever values they held before, so gaps
			// and duplicates disappear.
			foreach (DataRow row in DataTable.GetActiveRows())
			{
				row[sortColumnName] = sortIndex;
				sortIndex++;
			}
		}

		public void ChangeDependencies()
		{
			// These flags last for one call and are passed by ref. After a yes, later rows reuse
			// the answer; after a no, the flag stays false and the next qualifying row asks again.
			bool changeTruppData = false;
			bool deleteTruppData = false;

			foreach (DataRow row in DataTable.GetActiveRows())
			{
				if (!SaveVorgang(row))
				{
					var mitarbeinterRow = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]?.ToString());
					if (mitarbeinterRow != null && (int)mitarbeinterRow[0]["#Mitarbeitergruppe"] != 1)
						continue;
				}

				SaveTruppChanges(row, ref changeTruppData, ref deleteTruppData);
			}
		}

		private void SaveTruppChanges(DataRow row, ref bool changeTruppData, ref bool deleteTruppData)
		{
			if (row.RowState == DataRowState.Modified || row.RowState == DataRowState.Deleted)
			{
				// The original version is read because a deleted row has no current values. Only
				// an int _master above zero marks a line as part of a Trupp group.
				if (row["_master", DataRowVersion.Original] is int && (int)row["_master", DataRowVersion.Original] > 0)
				{
					int[] tagebuchIDs = GetTagebuchIDs(row);
					// The lookup uses this row's own original values, so a count above one means
					// at least one other matching line exists.
					if (tagebuchIDs.Length > 1)
					{
						if (row.RowState == DataRowState.Modified)
						{
							// A row whose only change is _Sortierung does not trigger the
							// question.
							if (!changeTruppData && !isOnlySortColumnChanged(row))
								changeTruppData = userCommunicator.Value.Question("Tagezeile(n) speichern", @"Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls geändert werden?", true);
							if (changeTruppData)
							{
								for (int i = 0; i < tagebuchIDs.Length; i++)
								{
									if (!tagebuchIDs[i].Equals(row["id", DataRowVersion.Original]))
									{
										// The other lines take this row's current order, activity
										// type, both durations and start time; the row itself is
										// skipped by its original ID.
										connector.ExecuteNonQuery("UPDATE gbtagezeile SET #auftrag=? ,#tätigkeitsart=? ,_Ist#Dauer=? ,Soll#Dauer=?,Start_Uhrzeit=? WHERE id = ?",
											row["#auftrag"],
											row["#tätigkeitsart"],
											row["_Ist#Dauer"],
											row["Soll#Dauer"],
											row["Start_Uhrzeit"],
											 tagebuchIDs[i]);
									}
								}
							}
							else if (!isOnlySortColumnChanged(row))
							{
								// ansonsten nur global anpassen
								row["_master"] = DBNull.Value;
							}
						}
						else if (row.RowState == DataRowState.Deleted)
						{
							// Deletions use the same pattern: ask until a yes, then delete every
							// other matching line by ID.
							if (!deleteTruppData)
								deleteTruppData = userCommunicator.Value.Question("Tagezeile(n) löschen", @"Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls gelöscht werden?", true);
							if (deleteTruppData)
							{
								for (int i = 0; i < tagebuchIDs.Length; i++)
								{
									if (!tagebuchIDs[i].Equals(row["ID", DataRowVersion.Original]))
									{
										var sql = $@"DELETE FROM gbtagezeile WHERE ID={tagebuchIDs[i]}";
										connector.ExecuteNonQuery(sql);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Compares the original and current value of every column. Example: only _Sortierung
		/// changed from 3 to 1 gives true; if Start_Uhrzeit also changed, the loop stops there and
		/// gives false. A row with no changes gives false.
		/// </summary>
		private bool isOnlySortColumnChanged(DataRow row)
		{
			bool sortColumnChanged = false;
			bool otherColumnChanged = false;
			foreach (DataColumn col in row.Table.Columns)
			{
				if (!row[col, DataRowVersion.Original].Equals(row[col]))
				{
					if (col.ColumnName == sortColumnName)
					{
						sortColumnChanged = true;
					}
					else
					{
						otherColumnChanged = true;
						break;
					}
				}
			}

			return !otherColumnChanged && sortColumnChanged;
		}

		/// <summary>
		/// Matches on the row's original values so that it finds the stored lines as they were
		/// before the edit. OleDb binds the parameters by position, so they must be added in the
		/// order of the placeholders.
		/// </summary>
		private int[] GetTagebuchIDs(DataRow row)
		{
			var result = new List<int>();
			using (OleDbCommand command = connector.CreateCommand(@"
select ID
from GBTagezeile
where _master=? AND #Auftrag=? and #Tätigkeitsart=? and _Ist#Dauer=? AND Soll#Dauer=?"))
			{

				command.Parameters.Add(connector.CreateParameter(row["_master", DataRowVersion.Original]));
				command.Parameters.Add(connector.CreateParameter(row["#Auftrag", DataRowVersion.Original]));
				command.Parameters.Add(connector.CreateParameter(row["#Tätigkeitsart", DataRowVersion.Original]));
				command.Parameters.Add(connector.CreateParameter(row["_Ist#Dauer", DataRowVersion.Original]));
				command.Parameters.Add(connector.CreateParameter(row["Soll#Dauer", DataRowVersion.Original]));
				var startDateTime = row["Start_Uhrzeit", DataRowVersion.Original];
				// The start-time condition is added only for a non-null original. When the start
				// time is null, lines with any start time match.
				if (startDateTime != DBNull.Value)
				{
					command.CommandText += " and Start_Uhrzeit=?";
					command.Parameters.Add(connector.CreateParameter(startDateTime));
				}

				using (OleDbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						result.Add((int)reader[0]);
					}
				}
			}
			return result.ToArray();
		}
	}
}
