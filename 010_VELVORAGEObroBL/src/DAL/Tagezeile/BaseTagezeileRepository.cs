/*
 * Loads, edits and saves one employee's day-entry rows from GBTagezeile, and writes data derived
 * from them to other tables. TagezeileQuery builds the select for a chosen employee and day, and
 * BaseTagezeileRepository passes it to its base repository. After loading, OnLoaded takes new-row
 * defaults from the same query object and fills an employee table that SaveVorgang reads later.
 * Copy clones entries into the loaded day, SaveNebenkosten recomputes per-order kilometre and
 * allowance cost rows for a date, and SaveVorgang creates or widens the GBVorgang record of an
 * entry's order. MitarbeiterId and Datum must be set on the query before loading, because both the
 * select and the defaults read them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using VELVORA.GEObüro.DAL.Tagezeile.Models;

namespace VELVORA.GEObüro.DAL.Tagezeile
{

	/// <summary>
	/// Builds the row select for one employee on one day; Datum must have a value before Select is
	/// read, because Datum.Value throws on null.
	/// </summary>
	public class TagezeileQuery : ISelectQuery
	{
		public string Select
		{
			get
			{
				// The date filter runs from midnight of Datum up to, but not including, midnight
				// of the next day, so any time on that day matches. Bis adds (duration + pause)
				// hours divided by 24 to the start, because datetime arithmetic counts in days:
				// start 08:00 with 7.5 h and 0.5 h pause adds 8/24 day and gives 16:00.
				// Nachtarbeit is 1 whenever Start_Uhrzeit is set.
				var query = $@"
select
	ID,
	Datum,
	abgerechnet,
	_sortierung,
	#Auftrag,
	#Tätigkeitsart,
	#Mitarbeiter,
	#Mitarbeitergruppe#abrechnen_als,
	Bemerkung,
	Start_Uhrzeit,
	Pause,
	case when _Ist#Dauer>0 then Start_Uhrzeit + ((_Ist#Dauer + ISNULL(Pause,0)) / 24.0)
			else null end as Bis,
	_Ist#Dauer,
	Soll#Dauer,
	_km,
	Privat,
	Beifahrer,
	_kosten,
	_master
	, cast( case when Start_Uhrzeit is null then 0 else
					1 end as bit) as Nachtarbeit
	,außerorts
from GBTagezeile
where #Mitarbeiter = {MitarbeiterId}
	and datum>='{Datum.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}' and datum<'{Datum.Value.Date.AddDays(1).ToString("yyyyMMdd", CultureInfo.InvariantCulture)}'
ORDER BY _sortierung, ID";

				return query;
			}
		}
		/// <summary>
		/// All values are inlined into Select, so no table select or parameters are supplied.
		/// </summary>
		public string TableSelect => null;
		public int? MitarbeiterId { get; set; }
		public DateTime? Datum { get; set; }
		public IEnumerable<object> Parameters => null;

	}

	public class BaseTagezeileRepository<T, I> : DataRowItemRepository<T, I> where T : TagezeileNodeItem, I where I : IDataRow
	{
		public const string TableNameTagezeile = "GBTagezeile";

		/// <summary>
		/// Every employee with daily target hours, hourly cost, group and user; OnLoaded fills
		/// mitarbeiter from it and SaveVorgang looks rows up by ID.
		/// </summary>
		private const string MitarbeiterQuery = @"
Select
	SollStd_SO, SollStd_MO, SollStd_DI, SollStd_MI, SollStd_DO,SollStd_FR,SollStd_SA,
	ID, KostenProStd, AusgewertetBis, #Mitarbeitergruppe, #Benutzer
from GBMitarbeiter";

		protected readonly TätigkeitsartRepository tätigkeitsartRepository;
		protected MitarbeiterRepository mitarbeiterRepository;
		private readonly TagezeileQuery tagezeileQuery;
		private readonly Func<int?, IVorgang> vorgang;

		/// <summary>
		/// Stays empty until OnLoaded has run; while empty, SaveVorgang skips the group check and
		/// sets no user on a new Vorgang.
		/// </summary>
		protected DataTable mitarbeiter = new DataTable();
		protected readonly Lazy<IUserCommunicator> userCommunicator;

		/// <summary>
		/// vorgang is a factory: SaveVorgang calls it with null to create a new IVorgang and with
		/// an ID to open an existing one.
		/// </summary>
		public BaseTagezeileRepository(IDbConnector connector, TagezeileQuery query, MitarbeiterRepository mitarbeiterRepository, TätigkeitsartRepository tätigkeitsartRepository, Func<int?, IVorgang> vorgang, Lazy<IUserCommunicator> userCommunicator) : base(connector, query)
		{
			this.userCommunicator = userCommunicator;
			this.vorgang = vorgang;
			tagezeileQuery = query;
			this.mitarbeiterRepository = mitarbeiterRepository;
			this.tätigkeitsartRepository = tätigkeitsartRepository;

			AutoDefaultValues = true;
			SetDefaultValue = SetDefaultValueForBis;
		}

		/// <summary>
		/// Returns the entry's #Mitarbeiter and Datum, whatever the tuple names say, or (null,
		/// null) when no row has that ID.
		/// </summary>
		public (int? Vorgangsart, DateTime? OVetrag) GetId(int tagezeileId)
		{
			var query = $@"
SELECT #Mitarbeiter, Datum
FROM GBTagezeile
WHERE ID={tagezeileId};
";
			using (var command = connector.CreateCommand(query))
			using (var reader = command.ExecuteReader())
			{
				if (reader.Read())
				{
					return ((int?)reader[0], (DateTime?)reader[1]);
				}

				return (null, null);
			}
		}

		/// <summary>
		/// For the Bis column, the row's Bis value becomes the default of Start_Uhrzeit. The method
		/// returns true for Bis, Start_Uhrzeit, _km and every string, float, decimal or double
		/// column, and false for all other columns.
		/// </summary>
		private bool SetDefaultValueForBis(DataRow row, DataColumn column)
		{
			if (column.ColumnName.ToUpper() == "BIS")
			{
				DataTable.Columns["Start_Uhrzeit"].DefaultValue = row[column];
				return true;
			}

			if (column.ColumnName.ToUpper() == "START_UHRZEIT" || column.ColumnName.ToUpper() == "_KM")
			{
				return true;
			}

			if (column.DataType == typeof(string))
			{
				return true;
			}

			if (column.DataType == typeof(float))
			{
				return true;
			}

			if (column.DataType == typeof(decimal))
			{
				return true;
			}

			if (column.DataType == typeof(double))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Nachtarbeit and bis are computed in the select, so they are made writable here. New rows
		/// get the query's employee and day plus zero durations and cost.
		/// </summary>
		protected override void OnLoaded()
		{
			base.OnLoaded();

			DataTable.Columns["Nachtarbeit"].ReadOnly = false;
			DataTable.Columns["#Mitarbeiter"].DefaultValue = tagezeileQuery.MitarbeiterId;
			DataTable.Columns["Datum"].DefaultValue = tagezeileQuery.Datum;
			DataTable.Columns["Soll#Dauer"].DefaultValue = 0;
			DataTable.Columns["_Ist#Dauer"].DefaultValue = 0;
			DataTable.Columns["_kosten"].DefaultValue = 0;
			DataTable.Columns["privat"].DefaultValue = false;
			DataTable.Columns["bis"].ReadOnly = false;

			using (var adapter = connector.CreateDataAdapter(MitarbeiterQuery))
			{
				adapter.Fill(mitarbeiter);
			}
		}

		/// <summary>
		/// Appends a copy of each non-deleted source row as an entry of the loaded employee and
		/// day, then rebuilds the items. Columns are matched by index from 1 upward, so the source
		/// must share this table's column order. Column 0 is never copied.
		/// </summary>
		public void Copy(DataTable source)
		{
			foreach (DataRow row in source.Rows)
			{
				// gelöschte Zeilen überspringen
				if (row.RowState == DataRowState.Deleted)
				{
					continue;
				}

				var newRow = DataTable.NewRow();

				// Kilometres and the private flag are carried over only when the source row
				// belongs to the same employee.
				var istEigenerEintrag = row["#Mitarbeiter"].Equals(tagezeileQuery.MitarbeiterId);

				for (int i = 1, f = row.ItemArray.Length; i < f; i++)
				{
					var value = row[i];
					switch (row.Table.Columns[i].ColumnName.ToUpper())
					{
						// These columns keep the new row's own values; Datum and #Mitarbeiter come
						// from the defaults set in OnLoaded.
						case "ID":
						case "DATUM":
						case "#MITARBEITER":
						case "_ABRECHNUNGSARTGUID":
						case "_RECHNUNGSDATENARTIKELSTAMM":
						case "ABGERECHNET":
							continue;
						case "_KOSTEN":
							// Cost is recomputed with the target employee's rate: 3.5 h at 40 per
							// hour gives 140.
							var dauer = (float)row["_IST#Dauer"];
							value = GetKostenProStunde(tagezeileQuery.MitarbeiterId.Value) * (decimal)dauer;
							break;

						case "_KM":
						case "PRIVAT":
							if (!istEigenerEintrag)
							{
								continue;
							}
							break;

						case "BIS":
							// Only the time of day is moved onto the new row's date, so 16:30 on
							// any day becomes Datum plus 16 h 30 min, and seconds are dropped.
							if (value is DateTime bis)
							{
								var datum = (DateTime)newRow["Datum"];
								value = datum.AddHours(bis.Hour).AddMinutes(bis.Minute);
							}
							break;
						case "START_UHRZEIT":
							// Datum kopieren, falls Start_Uhrzeit vorhanden

							if (value is DateTime startUhrzeit)
							{
								var datum = (DateTime)newRow["Datum"];
								value = datum.AddHours(startUhrzeit.Hour).AddMinutes(startUhrzeit.Minute);
							}

							break;
					}

					newRow[i] = value;
				}

				DataTable.Rows.Add(newRow);
			}

			CreateItems();
		}

		/// <summary>
		/// Reads the first matching GBTagestamm row into werte and returns that same instance. A
		/// null employee is replaced by -1, and without a date the filter is on employee only. When
		/// no row is found, all fields are cleared to null; `as decimal?` also gives null for
		/// DBNull.
		/// </summary>
		public TagestammWerte SetTageStammDaten(int? mitarbeiterId, DateTime? datum, TagestammWerte werte)
		{
			var ds = new DataSet();
			var query = $@"/* SetTageStammDaten */
select TGSteuerfrei,TGSteuerpflichtig,Zulage1, Zulage2,Zulage3, Auslagen, abfahrt, rückkehr
from GBTagestamm
where #Mitarbeiter= {mitarbeiterId ?? -1}
";
			if (datum.HasValue)
			{
				query += $@" AND Datum = '{datum.Value.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}'";
			}

			using (var adapter = connector.CreateDataAdapter(query))
			{
				adapter.Fill(ds);
			}

			if (ds.Tables[0].Rows.Count < 1)
			{
				werte.Abfahrt = null;
				werte.Rückkehr = null;
				werte.SteuerFrei = null;
				werte.SteuerPflichtig = null;
				werte.Zulage1 = null;
				werte.Zulage2 = null;
				werte.Zulage3 = null;
				werte.Auslage = null;
			}
			else
			{
				werte.Abfahrt = ds.Tables[0].Rows[0]["abfahrt"] as DateTime?;
				werte.Rückkehr = ds.Tables[0].Rows[0]["rückkehr"] as DateTime?;
				werte.SteuerFrei = ds.Tables[0].Rows[0]["TGSteuerfrei"] as decimal?;
				werte.SteuerPflichtig = ds.Tables[0].Rows[0]["TGSteuerpflichtig"] as decimal?;
				werte.Zulage1 = ds.Tables[0].Rows[0]["Zulage1"] as decimal?;
				werte.Zulage2 = ds.Tables[0].Rows[0]["Zulage2"] as decimal?;
				werte.Zulage3 = ds.Tables[0].Rows[0]["Zulage3"] as decimal?;
				werte.Auslage = ds.Tables[0].Rows[0]["Auslagen"] as decimal?;
			}

			return werte;
		}

		public decimal GetKostenProStunde(int mitarbeiterId)
		{
			return mitarbeiterRepository.GetKostenProStunde(mitarbeiterId);
		}

		public bool IsAuftragsBezogen(int tätigkeitsartId)
		{
			return tätigkeitsartRepository.ExistAuftragsBezogen(tätigkeitsartId);
		}

		public void SaveNebenkosten(DateTime oDatum)
		{
			// Per order, the sum of _km times the price of Nebenkostenart 4, together with that
			// type's #abrechnungsart: 120 km at 0.30 gives Betrag 36.
			var sumQueryKm = $@"/* SaveNebenkosten */
select *
from (
	select a.#Auftrag, a.km as anzahl, a.km * b.preis as Betrag
	from (
		select #Auftrag, sum(_km) as km
		from GBTagezeile
		where cast(Datum as date)='{oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}'
		group by #Auftrag
	) a
	cross join (
		select preis
		from gbnebenkostenart
		where id = 4
	) b
	where km is not null
) DERIVEDTBL
cross join (
	select #abrechnungsart
	from gbnebenkostenart
	where id = 4
) e";

			// Splits each employee's daily allowance total by their share of hours on activities
			// with aussen = 1: with 8 h in all, 2 h of them on order A and an allowance of 24,
			// order A gets 6. The shares are summed per order, and anzahl counts employee rows.
			// The inner joins drop employees without a GBTagestamm row or without positive hours.
			var sumQuery = $@"/* SaveNebenkosten */
select *
from (
	select #Auftrag, sum(gesamtbetrag) as Betrag, count(#Mitarbeiter) as anzahl
	from (
		select a.#Mitarbeiter, a.#Auftrag,
			case when c.gesamtstunden=0 then 0 else a.stunden * b.Betrag / c.gesamtstunden end as gesamtbetrag
		from (
			select #Mitarbeiter, #Auftrag, sum(_Ist#Dauer) as stunden
			from GBTagezeile
			where (cast(Datum as date) = '{oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}')
				and (#Tätigkeitsart IN (
					select id
					from gbtätigkeitsart
					where aussen = 1
				)
			)
			group by #Auftrag, #Mitarbeiter
		) a
		inner join (
			select #Mitarbeiter,
				isnull(TGsteuerfrei, 0) + isnull(TGsteuerpflichtig, 0) + isnull(Zulage1, 0) + isnull(Zulage2, 0) + isnull(Zulage3, 0) + isnull(Auslagen, 0) as Betrag
			from GBTagestamm
			where (cast(Datum as date)= '{oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}')
		) b on a.#Mitarbeiter = b.#Mitarbeiter
		inner join (
			select #Mitarbeiter, sum(_Ist#Dauer) as gesamtstunden
			from GBTagezeile
			where _Ist#Dauer>0 and (cast(Datum as date)= '{oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}')
				and (#Tätigkeitsart IN (
					select id
					from gbtätigkeitsart
					where aussen = 1
				)
			)
			group by #Mitarbeiter
		) c on a.#Mitarbeiter = c.#Mitarbeiter
	) DERIVEDTBL
	group by #Auftrag
) DERIVEDTBL
cross join (
	select #abrechnungsart
	from gbnebenkostenart
	where id = 3
) e";

			var sumKmTable = new DataTable();
			using (var adapter = connector.CreateDataAdapter(sumQueryKm))
			{
				adapter.Fill(sumKmTable);
			}

			var sumTable = new DataTable();
			using (var adapter = connector.CreateDataAdapter(sumQuery))
			{
				adapter.Fill(sumTable);
			}


			var query = $@"/* SaveNebenkosten */
select *
from GBNebenkosten
where cast(Datum as date)='{oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture)}' and #Nebenkostenart in (3,4)";

			var nbkTable = new DataTable();
			// The command builder lets adapter.Update write back the inserts, changes and deletes
			// made below.
			using (var adapter = connector.CreateDataAdapter(query, d => new CommandBuilder(d, true, false), null, null))
			{
				adapter.Fill(nbkTable);

				foreach (DataRow row in nbkTable.Rows)
				{
					// Unbilled rows are reset to 0 first, so an unbilled row with no computed
					// match is kept with Betrag 0. Billed rows keep their values.
					var abgerechnet = (bool)row["abgerechnet"];

					if (!abgerechnet)
					{
						row["Betrag"] = 0;
					}

					// Type 4 rows match the kilometre totals and all other rows match the
					// allowance totals, both by #Auftrag.
					var aRows = row["#nebenkostenart"].Equals(4) ? sumKmTable.Select("[#Auftrag]=" + row["#Auftrag"]) : sumTable.Select("[#Auftrag]=" + row["#Auftrag"]);
					if (aRows.Length != 0)
					{
						if (!abgerechnet)
						{
							if (aRows[0]["Anzahl"].Equals(0) || aRows[0]["Betrag"].Equals(0d))
							{
								// The row is removed when the count is 0 or the amount equals the
								// double 0.0.
								row.Delete();
							}
							else
							{
								row["Anzahl"] = aRows[0]["Anzahl"];
								row["Betrag"] = aRows[0]["Betrag"];
							}
						}

						// Marks the computed row as used, even for billed rows, so
						// addNebenkostenZeilen inserts only orders that had no existing row.
						aRows[0].Delete();
					}
				}

				addNebenkostenZeilen(sumKmTable, nbkTable, 4, oDatum);
				addNebenkostenZeilen(sumTable, nbkTable, 3, oDatum);

				adapter.Update(nbkTable);
			}
		}

		/// <summary>
		/// Inserts an unbilled row for each computed row left over that has an int order and a
		/// nonzero count. For type 3, an amount of 0.0 is skipped as well, and a null amount is
		/// stored as 0.
		/// </summary>
		private void addNebenkostenZeilen(DataTable sourceTable, DataTable nebenkostenTable, int nebenkostenartID, DateTime oDatum)
		{
			foreach (DataRow row in sourceTable.Rows)
			{
				if (row.RowState != DataRowState.Deleted && row["#auftrag"] is int && !row["Anzahl"].Equals(0))
				{
					if (nebenkostenartID == 3 && row["Betrag"].Equals(0d))
					{
						continue;
					}
					var newRow = nebenkostenTable.NewRow();
					newRow["Datum"] = oDatum;
					newRow["abgerechnet"] = 0;
					newRow["#Nebenkostenart"] = nebenkostenartID;
					newRow["#Abrechnungsart"] = row["#abrechnungsart"];
					newRow["#Auftrag"] = row["#auftrag"];
					newRow["Anzahl"] = row["Anzahl"];
					newRow["Betrag"] = row.IsNull("Betrag") ? (object)0d : row["Betrag"];

					nebenkostenTable.Rows.Add(newRow);
				}
			}
		}

		/// <summary>
		/// Returns false for deleted rows, for rows without an order, and when the effective group
		/// (the row's abrechnen_als, otherwise the employee's group) is zurechnen. Otherwise it
		/// returns true, even when nothing was written.
		/// </summary>
		public bool SaveVorgang(DataRow row)
		{
			if (row.RowState == DataRowState.Deleted)
			{
				return false;
			}

			if (row.IsNull("#Auftrag"))
			{
				return false;
			}

			var rows = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]);
			if (rows != null && rows.Length > 0)
			{
				// zurechnen wird im Nachhinein berechnet
				var aba = row["#Mitarbeitergruppe#abrechnen_als"] as int? ?? (int)rows[0]["#Mitarbeitergruppe"];
				if (aba == (int)EMitarbeiterGruppen.zurechnen)
				{
					return false;
				}
			}

			// Only added or modified rows touch GBVorgang. An unchanged row returns true with no
			// query.
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
			{
				var query1 = $@"/* SaveVorgang */
select #Vorgangsart
from GBTätigkeitsart
where ID={row["#Tätigkeitsart"]}";

				var vorgangsartId = connector.ExecuteScalar<int?>(query1);
				if (vorgangsartId.HasValue)
				{
					var query = $@"/* SaveVorgang */
select top 1 ID
from GBVorgang
where #Auftrag={row["#Auftrag"]} and #Vorgangsart={vorgangsartId}
order by datum desc";
					var vId = connector.ExecuteScalar<int?>(query);
					// No Vorgang exists yet for this order and Vorgangsart, so one is created from
					// the entry's date and remark, with the employee's user if one is set.
					if (!vId.HasValue)
					{
						var newVorgang = vorgang(null);
						newVorgang.VorgangsartId = vorgangsartId.Value;
						newVorgang.AuftragId = (int)row["#Auftrag"];
						newVorgang.Datum = (DateTime)row["Datum"];
						newVorgang.Bemerkung = row["Bemerkung"] as string;

						if (rows != null && rows.Length > 0 && !rows[0].IsNull("#Benutzer"))
						{
							newVorgang.BenutzerId = (int)rows[0]["#Benutzer"];
						}

						newVorgang.Save();
					}
					else
					{
						// Opens the newest existing Vorgang and widens its span to cover the
						// entry. An earlier entry moves Datum back, and first sets Ende to the old
						// Datum if Ende was unset. A later entry moves Ende forward, or sets Datum
						// if Datum was unset.
						var oVorgang = vorgang(vId);
						oVorgang.CheckEnde = false;
						var tagezeileDatum = ((DateTime)row["Datum"]).Date;
						if (tagezeileDatum != oVorgang.Datum.Date)
						{
							if (tagezeileDatum < oVorgang.Datum)
							{
								if (oVorgang.Ende == DateTime.MinValue)
								{
									oVorgang.Ende = oVorgang.Datum;
								}
								oVorgang.Datum = tagezeileDatum;
							}

							if (tagezeileDatum > oVorgang.Ende)
							{
								if (oVorgang.Datum == DateTime.MinValue)
								{
									oVorgang.Datum = tagezeileDatum;
								}
								else
								{
									oVorgang.Ende = tagezeileDatum;
								}
							}
						}
						oVorgang.Save();
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Joins the order type name, Objekt, Lage and Gemarkung name with commas, with empty text
		/// for missing parts. TOP 1 is used because the Gemarkung join can return several rows. No
		/// row results when the order is missing or its Auftragsart does not join.
		/// </summary>
		public string GetAuftragInfo(int auftragsId)
		{
			var query = $@"/* GetAuftragInfo */
SELECT TOP 1 ISNULL(art.[Name],'') + ', ' + ISNULL(GBAuftrag.Objekt,'') + ', ' + ISNULL(GBAuftrag.Lage,'') + ', ' + ISNULL(gem.[Name],'')
FROM GBAuftrag
join GBAuftragsart art on art.id=GBAuftrag.#Auftragsart
left join GBAuftragGemarkung ag on ag.#Auftrag=GBAuftrag.id
left join GBGemarkung gem on gem.ID=ag.#Gemarkung
WHERE GBAuftrag.ID={auftragsId};
";
			return connector.ExecuteScalar<string>(query);
		}
	}
}
