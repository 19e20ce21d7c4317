/*
 * Loads and saves the diary lines (GBTagezeile) of one employee and day, and keeps dependent
 * records in step: cost lines in GBNebenkosten, the GBVorgang of each Auftrag, and sibling lines
 * that share a _master group. OnLoaded sets column defaults from the TagezeileQuery and caches the
 * GBMitarbeiter table. SaveVorgang and ChangeDependencies later read that cache, so they need a
 * loaded repository. OnSaving renumbers _Sortierung on every save. ChangeDependencies walks the
 * rows, first updating or creating a Vorgang, then asking through IUserCommunicator whether edits
 * and deletions should spread to sibling lines.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL.Tagebuch.Models;
using VELVORA.GEObüro.Tagebuch.Models;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
    public class GBTagezeileRepository : VELVORA.Core.Data.DataRowItemRepository<TagezeileNodeItem, ITagezeileNodeItem>
    {
        /// <summary>
        /// Employee columns cached by OnLoaded into mitarbeiter; SaveVorgang and ChangeDependencies
        /// read #Mitarbeitergruppe and #Benutzer from it.
        /// </summary>
        private const string MitarbeiterQuery = @"
Select SollStd_SO, SollStd_MO, SollStd_DI, SollStd_MI, SollStd_DO,SollStd_FR,SollStd_SA,
	ID, KostenProStd, AusgewertetBis, #Mitarbeitergruppe, #Benutzer
from GBMitarbeiter";

        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly TagezeileQuery tagezeileQuery;
        private MitarbeiterRepository mitarbeiterRepository;
        private TätigkeitsartRepository tätigkeitsartRepository;
        /// <summary>
        /// Stays empty until OnLoaded fills it from MitarbeiterQuery.
        /// </summary>
        private DataTable mitarbeiter = new DataTable();
        /// <summary>
        /// SaveVorgang calls this with null before filling in a new Vorgang, and with a found ID
        /// before adjusting an existing one.
        /// </summary>
        private readonly Func<int?, IVorgang> vorgang;
        /// <summary>
        /// Column that SetSortColumn renumbers on save; isOnlySortColumnChanged ignores it when
        /// deciding whether a row really changed.
        /// </summary>
        private const string sortColumnName = "_Sortierung";

        public GBTagezeileRepository(IDbConnector connector, TagezeileQuery query, MitarbeiterRepository mitarbeiterRepository, Func<int?, IVorgang> vorgang, Lazy<IUserCommunicator> userCommunicator) : base(connector, query)
        {
            this.userCommunicator = userCommunicator;
            this.vorgang = vorgang;
            this.tagezeileQuery = query;
            this.mitarbeiterRepository = mitarbeiterRepository;
            this.tätigkeitsartRepository = new TätigkeitsartRepository(connector);
            AutoDefaultValues = true;
            // Installs SetDefaultValueForBis as the base class's SetDefaultValue hook, used
            // together with AutoDefaultValues.
            SetDefaultValue = SetDefaultValueForBis;
        }

        /// <summary>
        /// Reads the employee and date of one diary line by its ID and returns (null, null) when no
        /// line has that ID. The casts expect both columns to be non-null in the row that is found.
        /// </summary>
        public (int? MitarbeiterId, DateTime? datum) GetId(int tagezeileId)
        {
            string q = $@"
SELECT #Mitarbeiter, Datum
FROM GBTagezeile
WHERE ID={tagezeileId};
";
            using (var cmd = connector.CreateCommand(q))
            using (var reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    return ((int)reader[0], (DateTime)reader[1]);
                }

                return (null, null);
            }
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);
            // Renumbering happens on every save, so _Sortierung always follows the current row
            // order of DataTable.
            SetSortColumn();
        }

        /// <summary>
        /// Numbers the non-deleted rows 0, 1, 2 … in table order. A deleted row uses up no number:
        /// rows A, deleted B and C get 0 and 1.
        /// </summary>
        private void SetSortColumn()
        {
            int i = 0;
            foreach (DataRow item in DataTable.Rows)
            {
                if (item.RowState != DataRowState.Deleted)
                {
                    item[sortColumnName] = i;
                    i++;
                }
            }
        }

        /// <summary>
        /// For the Bis column, copies the row's Bis into the Start_Uhrzeit column default, so the
        /// next new row's Start_Uhrzeit defaults to this Bis. It returns true for Bis,
        /// Start_Uhrzeit, _KM and any string, float, decimal or double column, and false for all
        /// others. Column names are compared upper-cased, so case does not matter.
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

        protected override void OnLoaded()
        {
            base.OnLoaded();
            // Nachtarbeit and bis are made writable after the base load; Copy, for example, writes
            // Bis into new rows.
            DataTable.Columns["Nachtarbeit"].ReadOnly = false;
            // New rows, including those added by Copy, default to the employee and date of the
            // current query. Copy relies on this Datum default to move times onto the target day.
            DataTable.Columns["#Mitarbeiter"].DefaultValue = tagezeileQuery.MitarbeiterId;
            DataTable.Columns["Datum"].DefaultValue = tagezeileQuery.Datum;
            DataTable.Columns["Soll#Dauer"].DefaultValue = 0;
            DataTable.Columns["_Ist#Dauer"].DefaultValue = 0;
            DataTable.Columns["_kosten"].DefaultValue = 0;
            DataTable.Columns["privat"].DefaultValue = false;
            DataTable.Columns["bis"].ReadOnly = false;           

            // Employee cache used later by SaveVorgang and ChangeDependencies.
            using (OleDbDataAdapter adapter = connector.CreateDataAdapter(MitarbeiterQuery))
            {
                adapter.Fill(mitarbeiter);
            }
        }

        /// <summary>
        /// Appends a copy of each non-deleted source row to this table, matching columns by
        /// position, so the source must have the same column layout. Column 0 is never copied. ID,
        /// Datum, #Mitarbeiter and the billing columns are skipped and take their defaults, which
        /// gives the current query's employee and date.
        /// </summary>
        public void Copy(DataTable source)
        {
            foreach (DataRow row in source.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    DataRow newRow = DataTable.NewRow();
                    // Kilometres and the privat flag are copied only from rows of the same
                    // employee.
                    bool isOwnRow = row["#Mitarbeiter"].Equals(tagezeileQuery.MitarbeiterId);
                    float duration;

                    for (int i = 1, length = row.ItemArray.Length; i < length; i++)
                    {
                        object val = row[i];

                        switch (row.Table.Columns[i].ColumnName.ToUpper())
                        {
                            case "ID":
                            case "DATUM":
                            case "#MITARBEITER":
                            case "_ABRECHNUNGSARTGUID":
                            case "_RECHNUNGSDATENARTIKELSTAMM":
                            case "ABGERECHNET":
                                continue;
                            case "_KOSTEN":
                                // Costs are recomputed with the target employee's hourly rate: 2.5
                                // hours at 40 per hour give 100.
                                duration = (float)row["_IST#Dauer"];
                                val = GetKostenProStunde((int)tagezeileQuery.MitarbeiterId) * (decimal)duration;
                                break;
                            case "_KM":
                            case "PRIVAT":
                                if (!isOwnRow)
                                {
                                    continue;
                                }
                                break;
                            case "BIS":
                            case "START_UHRZEIT":
                                // Keeps the hour and minute but moves them onto the new row's
                                // Datum default: a Bis of 17:30 on another day becomes 17:30 on
                                // the query date.
                                if (val is DateTime date)
                                {
                                    DateTime datum = (DateTime)newRow["Datum"];
                                    val = datum.AddHours(date.Hour).AddMinutes(date.Minute);
                                }
                                break;
                        }

                        newRow[i] = val;
                    }

                    DataTable.Rows.Add(newRow);
                }
            }
        }

        /// <summary>
        /// Fills werte from the GBTagestamm row of the employee and, if given, the exact date-time;
        /// a null employee becomes -1 in the query. Only the first matching row is read, and when
        /// there is none all eight values are set to null. DBNull columns also end up null through
        /// the as casts. The same werte instance is returned.
        /// </summary>
        public TagestammWerte SetTageStammDaten(int? mitarbeiterId, DateTime? datum, TagestammWerte werte)
        {
            DataSet result = new DataSet();
            string sql = $@"
select TGSteuerfrei,TGSteuerpflichtig,Zulage1, Zulage2,Zulage3, Auslagen, abfahrt, rückkehr
from GBTagestamm
where #Mitarbeiter= {mitarbeiterId ?? -1}";
            if (datum.HasValue)
            {
                sql += $" AND Datum = '{datum.Value.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture)}'";
            }
            using (var adapter = connector.CreateDataAdapter(sql))
            {
                adapter.Fill(result);
            }
            if (result.Tables[0].Rows.Count < 1)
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
                werte.Abfahrt = result.Tables[0].Rows[0]["abfahrt"] as DateTime?;
                werte.Rückkehr = result.Tables[0].Rows[0]["rückkehr"] as DateTime?;
                werte.SteuerFrei = result.Tables[0].Rows[0]["TGSteuerfrei"] as decimal?;
                werte.SteuerPflichtig = result.Tables[0].Rows[0]["TGSteuerpflichtig"] as decimal?;
                werte.Zulage1 = result.Tables[0].Rows[0]["Zulage1"] as decimal?;
                werte.Zulage2 = result.Tables[0].Rows[0]["Zulage2"] as decimal?;
                werte.Zulage3 = result.Tables[0].Rows[0]["Zulage3"] as decimal?;
                werte.Auslage = result.Tables[0].Rows[0]["Auslagen"] as decimal?;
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

        /// <summary>
        /// Rebuilds the Kilometergeld lines (Nebenkostenart 4) and the Reisepauschale lines
        /// (Nebenkostenart 3) in GBNebenkosten for one day, using that day's diary lines and day
        /// master data.
        /// </summary>
        public void SaveNebenkosten(DateTime oDatum)
        {
            // Per Auftrag, sums _km and multiplies it by the preis of Nebenkostenart 4, attaching
            // that art's #abrechnungsart; Aufträge with no kilometres are dropped. Example: 120 km
            // at 0.30 give Anzahl 120 and Betrag 36.
            string innerQuery_Kilometergeld = @"
select *
from (
	select a.#Auftrag, a.km as anzahl, a.km * b.preis as Betrag
	from (
		select #Auftrag, sum(_km) as km
		from GBTagezeile
		where cast(Datum as date)='" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"'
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
            // Per Auftrag, splits each employee's day total from GBTagestamm (both daily rates,
            // three Zulagen and Auslagen, with nulls counted as 0) over the Aufträge, in
            // proportion to the hours spent on Tätigkeitsarten with aussen = 1. Anzahl counts the
            // employees. Example: 6 h on A and 2 h on B with a day total of 40 give A 30 and B 10.
            string innerQuery_Reisepause = @"
select *
from (
	select #Auftrag, sum(gesamtbetrag) as Betrag, count(#Mitarbeiter) as anzahl
	from (
		select a.#Mitarbeiter, a.#Auftrag,
			case when c.gesamtstunden=0 then 0 else a.stunden * b.Betrag / c.gesamtstunden end as gesamtbetrag
		from (
			select #Mitarbeiter, #Auftrag, sum(_Ist#Dauer) as stunden
			from GBTagezeile
			where (cast(Datum as date) = '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"')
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
			where (cast(Datum as date)= '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"')
		) b on a.#Mitarbeiter = b.#Mitarbeiter
		inner join (
			select #Mitarbeiter, sum(_Ist#Dauer) as gesamtstunden
			from GBTagezeile
			where _Ist#Dauer>0 and (cast(Datum as date)= '" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"')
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

            DataTable query_KilometergeldDT = new DataTable();
            DataTable query_ReisepauschaleDT;
            DataTable nebenkostenDT;
            string nebenkostenQuery;

            using (OleDbDataAdapter adap = connector.CreateDataAdapter(innerQuery_Kilometergeld))
            {
                adap.Fill(query_KilometergeldDT);
            }

            query_ReisepauschaleDT = new DataTable();
            using (OleDbDataAdapter adap = connector.CreateDataAdapter(innerQuery_Reisepause))
            {
                adap.Fill(query_ReisepauschaleDT);
            }

            nebenkostenQuery = @"
select *
from GBNebenkosten
where cast(Datum as date)='" + oDatum.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + @"' and #Nebenkostenart in (3,4)";
            nebenkostenDT = new DataTable();
            // The command builder lets Update write inserts, changes and deletions back to
            // GBNebenkosten.
            using (OleDbDataAdapter nebenkAdap = connector.CreateDataAdapter(nebenkostenQuery, (d) => new CommandBuilder(d, true)))
            {
                nebenkAdap.Fill(nebenkostenDT);
                foreach (DataRow nebenkostenRow in nebenkostenDT.Rows)
                {
                    bool abgerechnet = (bool)nebenkostenRow["abgerechnet"];

                    // Open lines are set to zero first, so an open line with no matching aggregate
                    // is kept with Betrag 0. Billed lines are left as they are.
                    if (!abgerechnet)
                    {
                        nebenkostenRow["Betrag"] = 0;
                    }
                    DataRow[] oMatchedRow;
                    if (nebenkostenRow["#nebenkostenart"].Equals(4))
                        oMatchedRow = query_KilometergeldDT.Select("[#Auftrag]=" + nebenkostenRow["#Auftrag"].ToString());
                    else
                        oMatchedRow = query_ReisepauschaleDT.Select("[#Auftrag]=" + nebenkostenRow["#Auftrag"]?.ToString());
                    if (oMatchedRow.Length != 0)
                    {
                        if (!abgerechnet)
                        {
                            // An open line whose aggregate has zero Anzahl or Betrag is removed;
                            // otherwise it takes the recomputed values.
                            if (oMatchedRow[0]["Anzahl"].Equals(0) || oMatchedRow[0]["Betrag"].Equals(0.0))
                            {
                                nebenkostenRow.Delete();
                            }
                            else
                            {
                                nebenkostenRow["Anzahl"] = oMatchedRow[0]["Anzahl"];
                                nebenkostenRow["Betrag"] = oMatchedRow[0]["Betrag"];
                            }
                        }
                        // Marks the aggregate as used, whether or not the line was billed, so
                        // addNebenkostenZeilen creates no second line for that Auftrag.
                        oMatchedRow[0].Delete();
                    }
                }

                // Only aggregates without an existing line are left, and they are inserted here;
                // one Update then writes everything.
                addNebenkostenZeilen(query_KilometergeldDT, nebenkostenDT, 4, oDatum);
                addNebenkostenZeilen(query_ReisepauschaleDT, nebenkostenDT, 3, oDatum);

                nebenkAdap.Update(nebenkostenDT);
            }

        }

        /// <summary>
        /// Adds a new, unbilled GBNebenkosten row for each remaining aggregate row that has an int
        /// Auftrag and a non-zero Anzahl. For Reisepauschale (art 3), a zero Betrag is also
        /// skipped. A null Betrag becomes 0.0.
        /// </summary>
        private void addNebenkostenZeilen(DataTable sourceTable, DataTable nebenkostenTable, int nebenkostenartID, DateTime oDatum)
        {
            foreach (DataRow sourceRow in sourceTable.Rows)
            {
                if ((sourceRow.RowState != DataRowState.Deleted) && (sourceRow["#auftrag"] is int) && (!sourceRow["Anzahl"].Equals(0)))
                {
                    if (nebenkostenartID != 3 || !sourceRow["Betrag"].Equals(0.0))
                    {
                        DataRow newRow = nebenkostenTable.NewRow();
                        newRow["Datum"] = oDatum;
                        newRow["abgerechnet"] = 0;
                        newRow["#Nebenkostenart"] = nebenkostenartID;
                        newRow["#Abrechnungsart"] = sourceRow["#abrechnungsart"];
                        newRow["#Auftrag"] = sourceRow["#auftrag"];
                        newRow["Anzahl"] = sourceRow["Anzahl"];
                        newRow["Betrag"] = sourceRow.IsNull("Betrag") ? 0.0 : sourceRow["Betrag"];
                        nebenkostenTable.Rows.Add(newRow);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the GBVorgang of a line's Auftrag in step and reports whether the line counts as
        /// Auftrag work. It returns false for deleted lines, lines without an Auftrag and lines
        /// billed as group 1. That group comes from #Mitarbeitergruppe#abrechnen_als or, when that
        /// is null, from the cached employee's #Mitarbeitergruppe. All other lines return true,
        /// even when unchanged or when their Tätigkeitsart has no Vorgangsart.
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

            DataRow[] mitarbeiterRow = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]?.ToString());

            if (mitarbeiterRow != null)
            {
                int? x = row["#Mitarbeitergruppe#abrechnen_als"] as int?;

                if (!x.HasValue)
                {
                    x = (int)mitarbeiterRow[0]["#Mitarbeitergruppe"];
                }

                if (x == 1)
                {
                    return false;
                }
            }

            // Only added or modified lines touch GBVorgang. The newest Vorgang of the Auftrag with
            // the Tätigkeitsart's Vorgangsart is reused; if there is none, a new one is created.
            if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
            {
                string q = @"
select #Vorgangsart
from GBTätigkeitsart
where ID=?";
                int? vaId = connector.ExecuteScalar<int?>(q, row["#Tätigkeitsart"]);

                if (vaId.HasValue)
                {
                    string vQuery = @"
select top 1 ID
from GBVorgang
where #Auftrag=? and #Vorgangsart=?
order by datum desc";
                    var vId = connector.ExecuteScalar<int?>(vQuery, row["#Auftrag"], vaId.Value);

                    if (!vId.HasValue)
                    {
                        // The new Vorgang is dated on the diary date and gets the employee's
                        // #Benutzer as its user when that is set.
                        var v = vorgang(null);
                        v.VorgangsartId = vaId.Value;
                        v.AuftragId = (int)row["#Auftrag"];
                        v.Datum = (DateTime)row["Datum"];
                        v.Bemerkung = row["Bemerkung"] as string;

                        if (mitarbeiterRow != null)
                        {
                            if (!mitarbeiterRow[0].IsNull("#Benutzer"))
                            {
                                v.BenutzerId = (int)mitarbeiterRow[0]["#Benutzer"];
                            }
                        }

                        v.Save();
                    }
                    else
                    {
                        var v = vorgang(vId);
                        // CheckEnde is switched off before the dates are widened.
                        v.CheckEnde = false;
                        DateTime tagebuchDatum = ((DateTime)row["Datum"]).Date;

                        // Widens the Vorgang span to include the diary date. With Datum on the
                        // 10th, Ende unset and a diary date of the 8th, Ende becomes the 10th and
                        // Datum the 8th. With Datum on the 10th, Ende on the 12th and a diary date
                        // of the 15th, Ende becomes the 15th. A date inside the span changes
                        // nothing.
                        if(tagebuchDatum != v.Datum.Date)
                        {
                            if(tagebuchDatum < v.Datum)
                            {
                                if(v.Ende == DateTime.MinValue)
                                {
                                    v.Ende = v.Datum;
                                }
                                v.Datum = tagebuchDatum;
                            }

                            if(tagebuchDatum > v.Ende)
                            {
                                if(v.Datum == DateTime.MinValue)
                                {
                                    v.Datum = tagebuchDatum;
                                }
                                else
                                {
                                    v.Ende = tagebuchDatum;
                                }
                            }
                        }

                        v.Save();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Finds the IDs of all lines in the same trupp group by the original values of _master,
        /// Auftrag, Tätigkeitsart, both durations and, when set, Start_Uhrzeit. Original values are
        /// used because the row may be modified or deleted. The result includes the row's own ID,
        /// so more than one ID means there are siblings.
        /// </summary>
        private int[] GetTagebuchIDs(DataRow row)
        {
            List<int> ids = new List<int>();
            using (var command = connector.CreateCommand(@"
select ID
from GBTagezeile
where _master=? AND #Auftrag=? and #Tätigkeitsart=? and _Ist#Dauer=? AND Soll#Dauer=?"))
            {
                command.Parameters.Add(connector.CreateParameter(row["_master", DataRowVersion.Original]));
                command.Parameters.Add(connector.CreateParameter(row["#Auftrag", DataRowVersion.Original]));
                command.Parameters.Add(connector.CreateParameter(row["#Tätigkeitsart", DataRowVersion.Original]));
                command.Parameters.Add(connector.CreateParameter(row["_Ist#Dauer", DataRowVersion.Original]));
                command.Parameters.Add(connector.CreateParameter(row["Soll#Dauer", DataRowVersion.Original]));
                object startDate = row["Start_Uhrzeit", DataRowVersion.Original];
                if (startDate != DBNull.Value)
                {
                    command.CommandText += " and Start_Uhrzeit=?";
                    command.Parameters.Add(connector.CreateParameter(startDate));
                }

                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add((int)reader[0]);
                    }
                }
            }

            return ids.ToArray();
        }

        /// <summary>
        /// True only when _Sortierung differs between the original and current values and no other
        /// column does, as after SetSortColumn alone. It reads the original version, so it fits
        /// modified rows.
        /// </summary>
        private bool isOnlySortColumnChanged(DataRow row)
        {
            bool sortColumnChanged = false;
            bool otherColumnChanged = false;

            foreach (DataColumn column in row.Table.Columns)
            {
                if (!row[column, DataRowVersion.Original].Equals(row[column]))
                {
                    if (column.ColumnName == sortColumnName)
                    {
                        sortColumnChanged = true;
                        continue;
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
        /// Builds a one-line text "Auftragsart, Objekt, Lage, Gemarkung" for an Auftrag, with empty
        /// text for missing parts; TOP 1 keeps a single row when several Gemarkungen join.
        /// </summary>
        public string GetAuftragInfo(int auftragsId)
        {
            string sql = $@"
SELECT TOP 1 ISNULL(art.[Name],'') + ', ' + ISNULL(GBAuftrag.Objekt,'') + ', ' + ISNULL(GBAuftrag.Lage,'') + ', ' + ISNULL(gem.[Name],'')
FROM GBAuftrag
join GBAuftragsart art on art.id=GBAuftrag.#Auftragsart
left join GBAuftragGemarkung ag on ag.#Auftrag=GBAuftrag.id
left join GBGemarkung gem on gem.ID=ag.#Gemarkung
WHERE GBAuftrag.ID={auftragsId};
";
            return connector.ExecuteScalar<string>(sql);
        }

        /// <summary>
        /// Runs SaveVorgang for each non-deleted line, then SaveTruppChanges for the lines that
        /// pass: deleted lines, lines where SaveVorgang returned true, and lines of employees in
        /// group 1. The two flags carry a yes answer across rows, so the question is not asked
        /// again after a yes; after a no it is asked again for the next affected row.
        /// </summary>
        public void ChangeDependencies()
        {
            bool changeTruppData = false;
            bool deleteTruppData = false;

            foreach (DataRow row in DataTable.Rows)
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    if (!SaveVorgang(row))
                    {
                        var mitarbeiterRow = mitarbeiter.Select("ID=" + row["#Mitarbeiter"]?.ToString());

                        if (mitarbeiterRow != null)
                        {
                            if ((int)mitarbeiterRow[0]["#Mitarbeitergruppe"] != 1)
                            {
                                continue;
                            }
                        }
                    }
                }

                SaveTruppChanges(row, ref changeTruppData, ref deleteTruppData);
            }
        }

        /// <summary>
        /// Spreads edits and deletions of a line to its trupp siblings, meaning other lines with
        /// the same positive original _master and matching data from GetTagebuchIDs.
        /// </summary>
        private void SaveTruppChanges(DataRow row, ref bool changeTruppData, ref bool deleteTruppData)
        {
            if (row.RowState == DataRowState.Modified || row.RowState == DataRowState.Deleted)
            {
                if (row["_master", DataRowVersion.Original] is int && (int)row["_master", DataRowVersion.Original] > 0)
                {
                    int[] ids = GetTagebuchIDs(row);

                    if (ids.Length > 1)
                    {
                        if (row.RowState == DataRowState.Modified)
                        {
                            // Rows that only got a new _Sortierung do not trigger the question.
                            if (!changeTruppData && !isOnlySortColumnChanged(row))
                            {
                                changeTruppData = userCommunicator.Value.Question("Tagezeile(n) speichern", "Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls geändert werden?", true);
                            }

                            if (changeTruppData)
                            {
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    if (!ids[i].Equals(row["id", DataRowVersion.Original]))
                                    {
                                        // Copies the current Auftrag, Tätigkeitsart, durations and
                                        // start time to each sibling; the row itself is skipped
                                        // because it is saved through the table.
                                        connector.ExecuteNonQuery(@"UPDATE gbtagezeile SET #auftrag=? ,#tätigkeitsart=? ,_Ist#Dauer=? ,Soll#Dauer=?,Start_Uhrzeit=? WHERE id = ?",
                                            row["#auftrag"], row["#tätigkeitsart"], row["_Ist#Dauer"], row["Soll#Dauer"], row["Start_Uhrzeit"], ids[i]);
                                    }
                                }
                            }
                            else if (!isOnlySortColumnChanged(row))
                            {
                                // When declined, the row leaves the group by clearing _master, so
                                // it no longer matches its former siblings.
                                row["_master"] = DBNull.Value;
                            }
                        }
                        else if (row.RowState == DataRowState.Deleted)
                        {
                            if (!deleteTruppData)
                            {
                                deleteTruppData = userCommunicator.Value.Question("Tagezeile(n) löschen", "Sollen zugehörige Trupp-Datensätze der Tätigkeiten ebenfalls gelöscht werden?", true);
                            }

                            if (deleteTruppData)
                            {
                                for (int i = 0; i < ids.Length; i++)
                                {
                                    // Deletes every sibling by ID, except the deleted row itself.
                                    if (!ids[i].Equals(row["ID", DataRowVersion.Original]))
                                    {
                                        StringBuilder q = new StringBuilder("DELETE FROM gbtagezeile");
                                        q.Append(" WHERE ID="); q.Append(ids[i]);
                                        connector.ExecuteNonQuery(q.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
