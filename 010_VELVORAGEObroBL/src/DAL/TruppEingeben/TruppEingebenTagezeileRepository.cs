/*
 * Builds Tagezeile rows for a whole trupp over a date range by copying each existing line for
 * every trupp member on each day that is not skipped. TagezeilenFürZeitbereichHinzufügen clears
 * rows left by an earlier run, numbers the template lines, adds copies tagged in an extra
 * AutoCreated column, and then removes each template row. After a save, OnSaved rewrites _master
 * so that every row sharing a MasterId and Datum points at one row id. The trupp leader is the
 * first member who is not in the Messgehilfe group by own group or billing group; only the
 * leader's copies keep Km, and SaveVorgänge works on the leader's lines.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using DevExpress.Utils.Extensions;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagezeile;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Data.QueryExtensions;

namespace VELVORA.GEObüro.DAL.TruppEingeben
{
	public class TruppEingebenTagezeileRepository : BaseTagezeileRepository<TagezeileNodeItem, ITagezeileNodeItem>
	{
		private readonly IGEObüroEinstellungen einstellungen;
		/// <summary>
		/// Group id checked against both an employee's own group and the billing group to decide
		/// whether a member counts as Messgehilfe.
		/// </summary>
		private const int mitarbeitergruppeMessgehilfeId = 1;
		private const string STR_AutoCreated = "AutoCreated";

		public TruppEingebenTagezeileRepository(IDbConnector connector, TagezeileQuery query, MitarbeiterRepository mitarbeiterRepository, TätigkeitsartRepository tätigkeitsartRepository, Func<int?, IVorgang> vorgang, Lazy<IUserCommunicator> userCommunicator, IGEObüroEinstellungen einstellungen)
			: base(connector, query, mitarbeiterRepository, tätigkeitsartRepository, vorgang, userCommunicator)
		{
			this.einstellungen = einstellungen;
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Copied lines may carry no activity, so the column must accept null before the copies
			// are added.
			DataTable.Columns["#Tätigkeitsart"].AllowDBNull = true;
			// Added once per load; it tags generated rows so that ClearAutoCreatedRows can find
			// them again.
			if (!DataTable.Columns.Contains(STR_AutoCreated))
				DataTable.Columns.Add(STR_AutoCreated);
		}

		public int TagezeilenFürZeitbereichHinzufügen(DateTime vonDatum, DateTime bisDatum, IEnumerable<ITruppEingebenTagestammNodeItem> tagestämme, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
		{
			// Drops copies from an earlier call first, so that repeated calls do not stack
			// duplicate rows.
			ClearAutoCreatedRows();

			try
			{
				// The current lines act as templates; the copies are created from this list.
				var items = ToBindingList();
				var truppFührerId = GetTruppFührerId(tagestämme);
				// Numbers the templates 1, 2, 3 in list order; each copy inherits its template's
				// Sortierung.
				SaveReihenfolgeDerTagezeilen(items);

				foreach (var item in items)
				{
					foreach (var tagestamm in tagestämme)
					{
						// Example: 3 templates, 2 members and a 5-day range with no skipped days
						// add 3 × 2 × 5 = 30 rows.
						TagezeilenFürZeitbereichHinzufügen(
							vonDatum,
							bisDatum,
							truppFührerId == tagestamm.MitarbeiterId,
							tagestamm.MitarbeiterId.Value,
							tagestamm.AbrechnenAlsMitarbeitergruppeId,
							tagestamm.PrivatKfz,
							item,
							feiertageÜberspringen,
							tageOhneSollstundenÜberspringen);
					}

					// The template row leaves the table once all of its copies exist, so only
					// generated rows remain.
					RemoveDoppelteRowFromDataTable(item);
				}
			}
			catch (Exception)
			{
				// If anything goes wrong, we need to clear the potentially added rows,
				// otherwise calls to SaveChanges() will take the remaining rows into account
				ClearAutoCreatedRows();
				throw;
			}

			CreateItems();
			// Counts distinct Datum values among the items, which is the number of days that
			// received lines.
			return GetAnzahlTagezettel();
		}

		protected override void OnSaved()
		{
			// Runs once rows are saved and carry their database ids, which the _master update
			// needs.
			SetMasterForAddedTagezeilen();
			base.OnSaved();
		}

		private void SetMasterForAddedTagezeilen()
		{
			// Mitarbeiter haben für jedes zusätzliche Datum einen neuen Tagezeile-Eintrag erhalten.
			// Diese neuen Einträge sollen bei einem neuen Eintrag der Tagesübersicht zugerodnet werden.
			// Dafür gibt es das Feld _master.
			// Nachdem die Items gespeichert wurden, erhalten die Tagezeile-Items nun ihre _master-Id.
			// Items der gleichen Gruppe erhalten dieselbe _master-Id.

			foreach (var group in ToBindingList().GroupBy(i => new { i.MasterId, i.Datum }))
			{
				// The group's first id becomes its master; for example, rows 40, 41 and 42 sharing
				// a MasterId and Datum all get _master=40.
				var newMasterId = group.First().Id;
				foreach (var tagezeile in group)
					SetMaster(tagezeile, newMasterId);
			}
		}

		private void SetMaster(ITagezeileNodeItem tagezeile, int newMasterId)
		{
			// Issues one UPDATE per row, with both ids formatted directly into the SQL text.
			var query = $"UPDATE GBTagezeile SET _master={newMasterId} where ID={tagezeile.Id}";
			connector.ExecuteNonQuery(query);
		}

		public void SaveVorgänge(IEnumerable<ITruppEingebenTagestammNodeItem> tagestämme)
		{
			foreach (var tagezeileItem in GetTruppführerTagezeilen(tagestämme))
				SaveVorgang(tagezeileItem.Row);
		}

		private IEnumerable<ITagezeileNodeItem> GetTruppführerTagezeilen(IEnumerable<ITruppEingebenTagestammNodeItem> tagestämme)
		{
			var truppführerId = GetTruppFührerId(tagestämme);
			// When no leader is found the id is null, and Equals then matches only lines whose
			// MitarbeiterId has no value.
			return ToBindingList().Where(i => i.MitarbeiterId.Equals(truppführerId));
		}

		private int GetAnzahlTagezettel()
		{
			return Items.GroupBy(i => i.Datum).Count();
		}

		private void RemoveDoppelteRowFromDataTable(ITagezeileNodeItem item)
		{
			DataTable.Rows.Remove(item.Row);
		}

		public int? GetTruppFührerId(IEnumerable<ITruppEingebenTagestammNodeItem> items)
		{
			// The first qualifying member in sequence order becomes the leader; the result is null
			// if every member is a Messgehilfe. Checking a member runs one database query.
			return items.FirstOrDefault(item => !IsMessgehilfe(item.MitarbeiterId.Value)
													&& !IsMitarbeitergruppeMessgehilfe(item.AbrechnenAlsMitarbeitergruppeId))
					?.MitarbeiterId;
		}

		private bool IsMessgehilfe(int mitarbeiterId)
		{
			var mitarbeitergruppeId = GetMitarbeitergruppe(mitarbeiterId);
			return IsMitarbeitergruppeMessgehilfe(mitarbeitergruppeId);
		}

		private int GetMitarbeitergruppe(int mitarbeiterId)
		{
			var query = new SqlKata.Query()
							.From("GBMitarbeiter")
							.Select("#Mitarbeitergruppe")
							.Where("ID", mitarbeiterId);

			// Reads that employee's group id from GBMitarbeiter as a scalar.
			return connector.ExecuteScalar<int>(query);
		}

		private bool IsMitarbeitergruppeMessgehilfe(int? mitarbeitergruppeId)
		{
			// int.Equals with a null int? returns false, so a missing billing group never counts
			// as Messgehilfe.
			return mitarbeitergruppeMessgehilfeId.Equals(mitarbeitergruppeId);
		}

		public void RemoveTagezeilenOhneMitarbeiter()
		{
			// An employee id of -1 is treated the same as having no employee.
			var toRemove = ToBindingList().Where(t => !t.MitarbeiterId.HasValue || t.MitarbeiterId.Value == -1).Select(t => t.Row);
			foreach (var row in toRemove)
				DataTable.Rows.Remove(row);
		}

		private void SaveReihenfolgeDerTagezeilen(BindingList<ITagezeileNodeItem> tagezeilenToCopy)
		{
			var sortierung = 1;
			tagezeilenToCopy.ForEach(t => t.Sortierung = sortierung++);
		}

		public void SaveNebenkostenVonBis(DateTime von, DateTime bis)
		{
			var saveDate = von;

			// From the second step on the time part is dropped, so each calendar day up to bis is
			// visited once, while von keeps its own time.
			while (saveDate <= bis)
			{
				SaveNebenkosten(saveDate);
				saveDate = saveDate.Date.AddDays(1); // setze datum auf nächsten tag
			}
		}

		private void TagezeilenFürZeitbereichHinzufügen(
			DateTime vonDatum,
			DateTime bisDatum,
			bool isTruppführer,
			int mitarbeiterId,
			int? abrechnenAlsMitarbeitergruppeId,
			bool privatKfz,
			ITagezeileNodeItem tagezeileToCopy,
			bool feiertageÜberspringen,
			bool tageOhneSollstundenÜberspringen)
		{
			// Only the first day that is not skipped, per member and template, gets
			// AutoCreated=false; if every day is skipped, no row does.
			var isFirstItem = true;
			var datumSave = vonDatum;

			while (datumSave <= bisDatum)
			{
				if (!ShouldSkipDay(datumSave, mitarbeiterId, feiertageÜberspringen, tageOhneSollstundenÜberspringen))
				{
					var row = TagezeileFürDatumHinzufügen(mitarbeiterId, abrechnenAlsMitarbeitergruppeId, privatKfz, tagezeileToCopy, datumSave, isTruppführer);

					if (isFirstItem)
					{
						isFirstItem = false;
						MarkForNotRemove(row);
					}
				}

				datumSave = datumSave.Date.AddDays(1); // setze datum auf nächsten tag
			}
		}

		private void MarkForNotRemove(DataRow row)
		{
			// Alle Items werden im Save() mit ihrem korrekten MasterId gespeichert, daher benötigen wir nur ein Item.
			// Es wird das Erste als MasterItem genutzt, alle anderen sind Slave-Items, welche über die _master-Id miteinander verbunden sind.
			row[STR_AutoCreated] = false;
		}

		private bool ShouldSkipDay(DateTime datumSave, int mitarbeiterId, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
		{
			// The Sollstunden lookup runs only when that option is on, once for each day checked.
			return (tageOhneSollstundenÜberspringen && !HasSollstundenAmTag(mitarbeiterId, datumSave)) ||
				   (feiertageÜberspringen && IsFeiertag(datumSave));
		}

		private bool IsFeiertag(DateTime datum)
		{
			return Feiertag.IsDatumFeiertag(einstellungen.Feiertage, datum);
		}

		private bool HasSollstundenAmTag(int mitarbeiterId, DateTime datumSave)
		{
			return mitarbeiterRepository.GetSollStd(mitarbeiterId, datumSave) > 0;
		}

		private DataRow TagezeileFürDatumHinzufügen(
			int mitarbeiterId,
			int? abrechnenAlsMitarbeitergruppeId,
			bool privatKfz,
			ITagezeileNodeItem tagezeileToCopy,
			DateTime datumSave,
			bool isTruppführer)
		{
			var newItem = CreateNew();
			var newRow = newItem.Row;

			newItem.Datum = datumSave;
			// Keeps the template's hour and minute but moves them to the new date.
			newItem.Start = GetStart(tagezeileToCopy, datumSave);
			newItem.Abgerechnet = false;
			newItem.AuftragId = tagezeileToCopy.AuftragId;
			newItem.Sortierung = tagezeileToCopy.Sortierung;
			newItem.MitarbeiterId = mitarbeiterId;
			newItem.TätigkeitsartId = tagezeileToCopy.TätigkeitsartId;
			newItem.MitarbeiterGruppeAbrechnenAlsId = abrechnenAlsMitarbeitergruppeId;
			newItem.IstDauer = tagezeileToCopy.IstDauer;
			newItem.StundenAbzurechnen = tagezeileToCopy.StundenAbzurechnen;
			// Kilometres are copied only onto the leader's rows; other members get the type's
			// default.
			newItem.Km = isTruppführer ? tagezeileToCopy.Km : default;
			// Costs are recomputed from this member's hourly rate and are not copied from the
			// template.
			newItem.Kosten = GetKosten(mitarbeiterId, tagezeileToCopy.StundenGeleistet);
			newItem.Bemerkung = tagezeileToCopy.Bemerkung;
			newItem.Privat = privatKfz;
			newItem.Pause = tagezeileToCopy.Pause;
			// MasterId points at the template, so SetMasterForAddedTagezeilen later groups copies
			// of one template by date.
			newItem.MasterId = tagezeileToCopy.Id;
			newItem.Außerorts = tagezeileToCopy.Außerorts;
			newItem.Beifahrer = tagezeileToCopy.Beifahrer;

			DataTable.Rows.Add(newRow);

			// The AutoCreated column was added without a type, so it holds strings, and true is
			// stored as "True".
			newRow[STR_AutoCreated] = true;
			return newRow;
		}

		public void ClearAutoCreatedRows()
		{
			// Removes only rows still in the Added state whose flag equals "True", so saved rows
			// and first copies flagged "False" stay. ToList takes a snapshot so the rows can be
			// removed while iterating.
			var autoCreatedRows = DataTable.Rows.Cast<DataRow>().Where(row => row.RowState == DataRowState.Added && bool.TrueString.Equals(row[STR_AutoCreated])).ToList();
			foreach (var autoCreatedRow in autoCreatedRows)
				DataTable.Rows.Remove(autoCreatedRow);
		}

		private DateTime? GetStart(ITagezeileNodeItem tagezeile, DateTime datumSave)
		{
			if (!tagezeile.Start.HasValue)
				return null;

			// Seconds are set to 0; a start of 07:45:30 becomes 07:45:00 on datumSave.
			return new DateTime(datumSave.Year, datumSave.Month, datumSave.Day, tagezeile.Start.Value.Hour, tagezeile.Start.Value.Minute, 0);
		}

		private decimal GetKosten(int mitarbeiterId, float stundenGeleistet)
		{
			// The float hours are converted to decimal; for example, a rate of 50 and 7.5 hours
			// gives 375.
			return GetKostenProStunde(mitarbeiterId) * (decimal)stundenGeleistet;
		}

		public bool ExistAußendienststunden()
		{
			// Lines without an activity are ignored when collecting the activity ids.
			var tätigkeitsartIds = ToBindingList().Where(i => i.TätigkeitsartId.HasValue).Select(i => i.TätigkeitsartId.Value).ToArray();
			return tätigkeitsartRepository.ExistAußen(tätigkeitsartIds);
		}

		public bool IsTätigkeitsartKorrekt(ITagezeileNodeItem tagezeile)
		{
			if (!tagezeile.TätigkeitsartId.HasValue)
				return true;

			var hasAuftrag = tagezeile.AuftragId.HasValue;
			var tätigkeitsartIsAuftragsBezogen = tätigkeitsartRepository.ExistAuftragsBezogen(tagezeile.TätigkeitsartId.Value);

			// A line is valid when having an order and the activity being order-related agree:
			// both true or both false. Lines without an activity pass earlier.
			return hasAuftrag && tätigkeitsartIsAuftragsBezogen
					|| !hasAuftrag && !tätigkeitsartIsAuftragsBezogen;
		}
	}
}
