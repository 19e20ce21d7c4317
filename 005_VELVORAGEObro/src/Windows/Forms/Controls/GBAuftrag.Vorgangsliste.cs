/*
 * Backs two nested grid lists of an order form: an estimate list of planned versus worked hours
 * per employee group, and a list of the order's or address's processes with their invoice amounts.
 * The estimate list merges hours booked in time entries into its table, keeps one special cost row
 * marked by group -2, and drops its sum row on every edit and rebuilds it later, with row events
 * detached around each programmatic change. The process list builds its SELECT from the current
 * element, the user's rights and a firm filter, and requeries when its form comes back after a
 * process changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
	{

		public partial class GBSchätzungListe : GBXXXListe
		{
			/// <summary>
			/// Replaces the cost row: the old row leaves the undeletable list before a new one is
			/// built, so that list never holds a stale row. Planbetrag is the given preset and
			/// Auftragswert the sum of GBNebenkosten for the order. AcceptChanges leaves the row
			/// Unchanged, so it does not count as a user change.
			/// </summary>
			private void addNebenkostenRow(DataTable table, object nebenkosten)
			{
				notDeleteableRowList.Remove(nebenkostenRow);
				nebenkostenRow = table.NewRow();
				nebenkostenRow["#auftrag"] = _auftragsID;
				nebenkostenRow["#Mitarbeitergruppe"] = -2;
				nebenkostenRow["Planbetrag"] = getDecimal(nebenkosten);
				nebenkostenRow["Auftragswert"] = calcNebenkosten();
				table.Rows.Add(nebenkostenRow);
				nebenkostenRow.AcceptChanges();
				notDeleteableRowList.Add(nebenkostenRow);
			}

			private void addGeleisteteStundenRow(DataTable table)
			{
				// Picks the outside or inside hourly rate from the Aussen flag of the worked time.
				string stundensatzStmt = "CASE WHEN A.AUSSEN=1 THEN GBMitarbeitergruppeStundensatz.StundensatzAussen ELSE GBMitarbeitergruppeStundensatz.StundensatzInnen END";
				// Sums worked hours (Soll#Dauer) from time entries per billing group, order and
				// outside flag. The right join with WHERE t.ID IS NULL keeps only groups that have
				// no estimate row yet. MAX merges the several rate rows the OR join can return
				// into one value per group and side.
				string tableStmt = @"
SELECT #Mitarbeitergruppe, Aussen
	, MAX(Stundensatz) Stundensatz
	, MAX([urspr._Stundensatz]) [urspr._Stundensatz]
	, SUM(Auftragstunden) Auftragstunden
FROM (
	select t.ID, 
		ISNULL(t.[#Auftrag], A.#xx) AS #Auftrag, 
		ISNULL(t.[#Mitarbeitergruppe], A.#Mitarbeitergruppe) AS #Mitarbeitergruppe, 
		ISNULL(t.Stundensatz, " + stundensatzStmt + ") AS Stundensatz, " + stundensatzStmt + @" AS [urspr._Stundensatz], 
		A.bereits_gearbeitet AS Auftragstunden,
		A.AUSSEN 
	FROM GBSchätzung AS t 
	RIGHT OUTER JOIN  (
		SELECT ISNULL(GBTagezeile.[#Mitarbeitergruppe#abrechnen_als], 
			GBMitarbeiter.[#Mitarbeitergruppe]) AS #Mitarbeitergruppe, 
			GBTagezeile.[#Auftrag] AS #xx, 
			GBTätigkeitsart.aussen,
			SUM(GBTagezeile.Soll#Dauer) AS bereits_gearbeitet 
		FROM GBTagezeile 
		join GBTätigkeitsart ON GBTätigkeitsart.ID=#Tätigkeitsart AND " + VELVORA.GEObüro.Data.Queries.GBTagezeile.FilterForNoInfo("GBTätigkeitsart") + @"
		LEFT OUTER JOIN GBMitarbeiter ON GBMitarbeiter.ID = GBTagezeile.[#Mitarbeiter] 
		WHERE (GBTagezeile.[#Auftrag] IN (?)) 
		GROUP BY ISNULL(GBTagezeile.[#Mitarbeitergruppe#abrechnen_als], GBMitarbeiter.[#Mitarbeitergruppe]), GBTagezeile.[#Auftrag], GBTätigkeitsart.aussen
	) AS A ON A.#Mitarbeitergruppe = t.[#Mitarbeitergruppe] AND A.#xx = t.[#Auftrag] AND t.Aussen = A.Aussen

	INNER JOIN GBMitarbeitergruppeStundensatz 
		ON GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe = t.[#Mitarbeitergruppe] 
		OR GBMitarbeitergruppeStundensatz.#Mitarbeitergruppe = A.#Mitarbeitergruppe 
	WHERE (t.ID IS NULL)
) a
GROUP BY #Mitarbeitergruppe,Aussen
";

				var cmd = GBDB.Instance.CreateCommand(tableStmt);
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(_auftragsID));

				using (var reader = cmd.ExecuteReader())
				{

					while (reader.Read())
					{
						// The grid table is keyed by group and outside flag. A match only gets its
						// hours refreshed; otherwise a new row is added with both rates and the
						// hours.
						var row = $"[#Mitarbeitergruppe]={reader["#Mitarbeitergruppe"]} AND Aussen={reader["Aussen"]}";
						var found = table.Select(row);
						if (found.Length == 0)
						{
							var dr = table.NewRow();
							dr["#Mitarbeitergruppe"] = reader["#Mitarbeitergruppe"];
							dr["Stundensatz"] = reader["Stundensatz"];
							dr["urspr._Stundensatz"] = reader["urspr._Stundensatz"];
							dr["Auftragstunden"] = reader["Auftragstunden"];
							dr["Aussen"] = reader["Aussen"];
							table.Rows.Add(dr);
						}
						else
							found[0]["Auftragstunden"] = reader["Auftragstunden"];
					}
				}
			}

			/// <summary>
			/// The ids are put straight into the SQL text. When no row or no decimal comes back,
			/// for example ExecuteScalar returning null, the rate is 0.
			/// </summary>
			private decimal GetStundensatzFor(int gruppenID, int stundensatzId, bool aussen)
			{
				string side = aussen ? "StundensatzAussen" : "StundensatzInnen";
				string sql = $@"
select {side} 
from GBMitarbeitergruppeStundensatz 
where #Mitarbeitergruppe = {gruppenID} AND #Stundensatz = {stundensatzId}";

				var stdSatz = GBDB.Instance.CreateCommand(sql).ExecuteScalar();
				if (stdSatz is decimal)
					return (decimal)stdSatz;
				else
					return 0m;
			}

			private decimal calcNebenkosten()
			{
				// SUM over no rows gives NULL, which comes back as DBNull and is turned into 0.
				string stmt = "select sum(Betrag) from GBNebenkosten where #Auftrag in (?)";
				var cmd = GBDB.Instance.CreateCommand(stmt);
				cmd.Parameters.Add(GBDB.Instance.CreateParameter(_auftragsID));
				var erg = cmd.ExecuteScalar();
				if (erg is DBNull)
					return 0m;
				else
					return Convert.ToDecimal(erg);
			}

			/// <summary>
			/// Computed columns are never editable. On the cost row (group -2) only the amount and
			/// the other unlisted columns can be edited. On group rows it is the reverse:
			/// Planbetrag is locked, because it comes from hours times rate.
			/// </summary>
			private bool IsReadOnlyCell(CustomDataGridColumnStyle cs, DataRowView row)
			{
				string name = cs.MappingName;

				if (name == "Auftragstunden" || name == "Auftragswert" || name == "urspr._Stundensatz")
					return true;

				if (row.Row["#Mitarbeitergruppe"].Equals(-2))// Nebenkosten-Zeile
				{
					name = cs.MappingName;
					if (name == "#Mitarbeitergruppe" || name == "Stundensatz" || name == "Planstunden" || name == "Bemerkung")
					{
						return true;
					}
				}
				else
				{
					if (cs.MappingName == "Planbetrag")
						return true;
				}

				return false;
			}

			/// <summary>
			/// Loads the order type's presets and stores its cost preset. Presets are applied only
			/// when GruppeSchonDa returns false for them. Otherwise, if the type has neither
			/// presets nor costs, the user may open the order type's detail form to define them.
			/// </summary>
			public void AddVorbelegung(object auftragsArtID)
			{
				GBAuftragsart.Schätzungsvorbelegung info = GBAuftragsart.GetVorbelegungByID(auftragsArtID);
				_nkVorbelegung = info.Nebenkosten;

				if (info.Vorbelegungen != null && !GruppeSchonDa(info.Vorbelegungen.Tables[0]))
				{
					// Events stay off while rows are added or removed, so RowChanged does not
					// recalculate each row and RowChanging does not try to remove the sum row a
					// second time. The sum row is removed here and created anew by CreateSumme
					// after all rows are in place.
					removeRowEvents();
					if (DataSet.Tables[0].Rows.IndexOf(summenRow) > -1)
						DataSet.Tables[0].Rows.Remove(summenRow);
					summenRow = null;

					// The rate set comes from the first row of the parent order's table; every
					// preset row is then applied once for outside and once for inside hours.
					int stundensatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];
					foreach (DataRow vorbRow in info.Vorbelegungen.Tables[0].Rows)
					{
						SetVorbelegung(stundensatzId, vorbRow, true);
						SetVorbelegung(stundensatzId, vorbRow, false);
					}
					addGeleisteteStundenRow(DataSet.Tables[0]);
					// The cost row is removed and added again, so it ends up after the preset and
					// worked-hours rows and carries the preset amount.
					DataSet.Tables[0].Rows.Remove(nebenkostenRow);
					addNebenkostenRow(DataSet.Tables[0], _nkVorbelegung);

					CreateSumme();
					addRowEvents();
				}
				else if (info.Vorbelegungen == null && info.Nebenkosten == 0 &&
					ConfirmMessage(ml.ml_string(2183, "Keine Vorbelegung vorhanden! Jetzt definieren?"), true))
				{
					FormDetail.CreateFormDetail("Auftragsart", auftragsArtID.ToString());
				}

			}

			/// <summary>
			/// Only acts when the preset's hours for this side are a double, so DBNull hours are
			/// skipped. It reuses a live row with the same group and side or appends a new one,
			/// then sets planned hours, rate and worked hours and recalculates it.
			/// </summary>
			private void SetVorbelegung(int stundensatzId, DataRow dr, bool aussen)
			{
				object stunden = (aussen) ? dr["StundenAussen"] : dr["StundenInnen"];
				if (stunden is double)
				{
					DataRow found = null;
					// Select("Aussen=True") or ("Aussen=False"): the bool's text is the filter
					// literal. Groups are compared as strings because the two tables may type the
					// column differently.
					foreach (var d in DataSet.Tables[0].Select("Aussen=" + aussen))
					{
						if (d.RowState != DataRowState.Deleted &&
							d["#Mitarbeitergruppe"].ToString() == dr["#Mitarbeitergruppe"].ToString())
						{
							found = d;
							break;
						}
					}
					if (found == null)
					{
						found = DataSet.Tables[0].NewRow();
						found["#Mitarbeitergruppe"] = dr["#Mitarbeitergruppe"];
						found["Aussen"] = aussen;
						DataSet.Tables[0].Rows.Add(found);
					}

					found["Planstunden"] = stunden;
					found["Stundensatz"] = GetStundensatzFor((int)dr["#Mitarbeitergruppe"], stundensatzId, aussen);
					found["Auftragstunden"] = getAuftragstunden((int)found["#Mitarbeitergruppe"]);
					rowCalc(found);
				}
			}

			/// <summary>
			/// Narrows the list's base select to this order and one group. It returns DBNull when
			/// no row matches, and callers test for that.
			/// </summary>
			private object getAuftragstunden(int mitarbeiterGruppeID)
			{
				object auftragstunden = System.DBNull.Value;
				string stmt = $@"
select {selectbase}
where #auftrag={_auftragsID} and a.#mitarbeitergruppe={mitarbeiterGruppeID}";

				using (var reader = GBDB.Instance.CreateCommand(stmt).ExecuteReader())
				{
					if (reader.Read())
						auftragstunden = reader["Auftragstunden"];
				}
				return auftragstunden;
			}

			/// <summary>
			/// A cleared group falls back to the column default. For an int group, both rates are
			/// reloaded, the current rate is reset to the original, and the row is recalculated
			/// only when worked hours exist.
			/// </summary>
			private void csMitarbeitergruppe_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
			{
				DataRowView drv = (DataRowView)e.Row;
				DataRow dr = drv.Row;

				if (dr["#Mitarbeitergruppe"] is DBNull)
					drv.Row["#Mitarbeitergruppe"] = dr.Table.Columns["#Mitarbeitergruppe"].DefaultValue;

				if (dr["#Mitarbeitergruppe"] is int)
				{
					int stundensatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];

					dr["urspr._Stundensatz"] = GetStundensatzFor((int)dr["#Mitarbeitergruppe"], stundensatzId, (bool)dr["Aussen"]);
					dr["Stundensatz"] = dr["urspr._Stundensatz"];
					object auftragstunden = getAuftragstunden((int)dr["#Mitarbeitergruppe"]);
					if (!(auftragstunden is DBNull))
					{
						dr["Auftragstunden"] = auftragstunden;
						rowCalc(dr);
					}
				}
			}


			/// <summary>
			/// Fills the rate only when it is empty and the row is a real group; negative ids such
			/// as the cost row (-2) are left alone.
			/// </summary>
			private void csStundensatz_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
			{
				DataRow dr = ((DataRowView)e.Row).Row;

				if (dr["Stundensatz"] is DBNull &&
					dr["#Mitarbeitergruppe"] is int && (int)dr["#Mitarbeitergruppe"] > -1)
				{
					int stundensatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];

					dr["Stundensatz"] = GetStundensatzFor((int)dr["#Mitarbeitergruppe"], stundensatzId, (bool)dr["Aussen"]);
					rowCalc(dr);
				}
			}

			private void cs_AfterCommit(CustomDataGridColumnStyle sender, DataGridColumnStyleEventArgs e)
			{
				DataRowView drv = (DataRowView)e.Row;
				rowCalc(drv.Row);
			}

			/// <summary>
			/// Adds display entries for the cost and sum rows when they are missing. The keys are
			/// checked first, so repeated table refreshes add no duplicates.
			/// </summary>
			private void comboboxMitarbeitergruppe_DisplayTableChanged(object sender, EventArgs e)
			{
				SortedList displayTable = ((GEObüroComboBox)sender).Displaytable;
				if (!displayTable.Contains(-2))
				{
					BaseComboBox.ComboItem it = new BaseComboBox.ComboItem(ml.ml_string(2804, "< Nebenkosten >"), -2);
					displayTable.Add(-2, it);
				}
				if (!displayTable.Contains(-3))
				{
					BaseComboBox.ComboItem it = new BaseComboBox.ComboItem(ml.ml_string(1679, "Summe"), -1);
					displayTable.Add(-3, it);
				}
			}

			/// <summary>
			/// Any edit to a row other than the sum row (outside sorting) drops the sum row.
			/// CurrentCellChanged, DeletingRow or RowDeleted then rebuild it.
			/// </summary>
			private void GBSchätzungListe_RowChanging(object sender, DataRowChangeEventArgs e)
			{
				if (!Grid.IsSorting && (object)e.Row != (object)summenRow && summenRow != null)
				{
					removeRowEvents();
					DataSet.Tables[0].Rows.Remove(summenRow);
					summenRow = null;
					addRowEvents();
				}
			}

			/// <summary>
			/// rowCalc writes into the row, which raises RowChanged again, so events are detached
			/// around it. The sum row, flagged in SummenSpaltenName, is never recalculated as a
			/// data row.
			/// </summary>
			private void GBSchätzungListe_RowChanged(object sender, DataRowChangeEventArgs e)
			{
				if (!Grid.IsSorting)
				{
					if (e.Action == DataRowAction.Add || e.Action == DataRowAction.Change || e.Action == DataRowAction.Rollback)
					{
						if (e.Row.RowState != DataRowState.Detached && e.Row.RowState != DataRowState.Deleted)
						{
							if (!true.Equals(e.Row[SummenSpaltenName]))
							{
								removeRowEvents();
								rowCalc(e.Row);
								addRowEvents();
							}
						}
					}
				}
			}

			/// <summary>
			/// Dependent cells are updated only when the completion-degree box is editable. The sum
			/// row is rebuilt when it is missing before and after that update.
			/// </summary>
			private void DataGrid_CurrentCellChanged(object sender, EventArgs e)
			{
				if (summenRow == null)
					CreateSumme();

				if (!Auftrag.textboxErledigungsgrad.ReadOnly)
				{
					modifyDependendCells();
				}

				if (summenRow == null)
					CreateSumme();
			}

			/// <summary>
			/// A row with booked hours is not deleted: its planned hours become 0 and the delete is
			/// cancelled. For example, a row with 12.5 worked hours stays in the list with
			/// Planstunden 0.
			/// </summary>
			private void DataGrid_DeletingRow(object sender, RowEventArg args)
			{
				if (getDouble(args.Row["Auftragstunden"]) > 0)
				{
					if (summenRow == null)
						CreateSumme();
					removeRowEvents();
					args.Row["Planstunden"] = 0;
					addRowEvents();
					if (!Auftrag.textboxErledigungsgrad.ReadOnly)
					{
						modifyDependendCells();
					}
					CreateSumme();
					args.Cancel = true;
				}
			}


			void GBSchätzungListe_RowDeleted(object sender, DataRowChangeEventArgs e)
			{
				if (!Auftrag.textboxErledigungsgrad.ReadOnly)
				{
					modifyDependendCells();
				}
				CreateSumme();
			}

			/// <summary>
			/// Raises SummeCreated only when a handler is attached.
			/// </summary>
			protected void OnSummeCreated()
			{
				if (SummeCreated != null)
					SummeCreated(this, EventArgs.Empty);
			}
		}

		public partial class GBVorgangListe : GBXXXListe
		{
			public string Filter
			{
				get;
				set;
			}

			private string objektID = null;
			/// <summary>
			/// Saved column settings that name "Datum" are changed to "EditDatum", the column the
			/// query builds as isnull(Datum, geplant).
			/// </summary>
			public override object Settings
			{
				get
				{
					return base.Settings;
				}
				set
				{
					base.Settings = value;
					if (FSet != null)
					{
					   foreach (var f in FSet.Spalten)
						{
							if (f.Wert == "Datum")
								f.Wert = "EditDatum";
						}
					}
				}
			}

			/// <summary>
			/// Without money rights, the statement is a single row of NULLs with the same column
			/// names, so the outer left join in selectbase still finds its columns.
			/// </summary>
			private string GetBeträgeStatement()
			{
				string statement;
				if (GEObüroMain.meineRechte.Keine_Geldbeträge)
				{
					statement = @"
select
	null _#rechnung,
	NULL #Eingangsrechnung,
	null #vorgang,
	null Buchungszeichen,
	null #Kostenstelle,
	null Betrag,
	null #Rechnungsdaten,
	null gezahlt";
				}
				else
				{
					string einschränkung;
					// With an element selected and no summary view, amounts are limited to that
					// order's id, or, for an address, to processes of that address through a join
					// on GBVorgang.
					if (objektID != null && !Zusammenfassung)
					{
						einschränkung = (_currentelem.ElementTyp == "Auftrag")
							? "where #Auftrag in(" + objektID + ")"
							: @"
join GBVorgang on GBVorgang.ID=#Vorgang
where GBVorgang.#Adresse IN(" + objektID + ")";
					}
					else
					{
						einschränkung = string.Empty;
					}

					// The union joins invoices, offers and incoming invoices. Booking types 0 to
					// 200 count as amount and type -1 as payment, with signs flipped for incoming
					// invoices. For example, an invoice with bookings 100 (type 5) and -80 (type
					// -1) gives Betrag 100 and gezahlt 80.
					statement = @"
select
	gbrechnung.id _#rechnung,
	NULL #Eingangsrechnung,
	#vorgang,
	Buchungszeichen,
	gbrechnung.#Kostenstelle,
	Convert(Money, sum(case when #Buchungsart between 0 and 200 then betrag else 0 end)) Betrag, 
	#Rechnungsdaten,
	Convert(Money, sum(case when #Buchungsart=-1 then -betrag else 0 end)) gezahlt 
from gbrechnung 
left join gbbuchung on gbrechnung.id=gbbuchung.#rechnung 
" + einschränkung + @"
group by gbrechnung.id, #Rechnungsdaten, #vorgang, Buchungszeichen, gbrechnung.#Kostenstelle 

union

select
	gbangebot.id _#rechnung,
	null #Eingangsrechnung,
	gbangebot.#vorgang,
	null Buchungszeichen,
	null #Kostenstelle,
	gbangebot.Betrag,
	#Rechnungsdaten,
	null gezahlt 
FROM Gbangebot " + einschränkung + @"

UNION

select
	NULL _#rechnung,
	GBEingangsrechnung.Id #Eingangsrechnung,
	#vorgang,
	NULL,
	GBEingangsrechnung.#Kostenstelle,
	Convert(Money, sum(case when #Buchungsart between 0 and 200 then -betrag else 0 end)) Betrag, 
	NULL,
	Convert(Money, sum(case when #Buchungsart=-1 then betrag else 0 end)) gezahlt 
FROM dbo.GBEingangsrechnung
left join gbbuchung on dbo.GBEingangsrechnung.id=gbbuchung.#Eingangsrechnung
" + einschränkung + @"
group by dbo.GBEingangsrechnung.id, #vorgang, GBEingangsrechnung.#Kostenstelle 
";
				}
				return statement;
			}

			protected override string selectbase
			{
				get
				{
					string beträge = GetBeträgeStatement();
					// The process status column is renamed to Status. The amounts query is
					// left-joined on the process id.
					string statement = (DAL.SqlVorgangsStatus.GetColumnQuery("t", false) + ", ").Replace("#VorgangsStatus", "Status") + @"t.*,
	GBGEOgrafHistorie.#GEOgrafProjekt,
	isnull(t.Datum,geplant) EditDatum,
	_#rechnung,
	#Rechnungsdaten,
	#eingangsrechnung,
	Betrag,
	Gezahlt,
	Buchungszeichen,
	r.#Kostenstelle ,
	GBVorgangsart.Dokumentablage _dokumentablage,
	VorOrtTermin,
	GBVorgangsart.AdresseEditierbar,
	GBVorgangsart.AuftragEditierbar
from GBVorgang t 
left join (" + beträge + @") r on t.id=r.#vorgang 
left join GBVorgangsart on t.#Vorgangsart = GBVorgangsart.ID
left join GBGEOgrafHistorie ON t.#GEOgrafHistorie=GBGEOgrafHistorie.ID";

					// With the multi-firm module and an address selected, the where clause keeps
					// processes with no order or with an order of the chosen firm; a firm id below
					// 0 clears it.
					if (_currentelem.ElementTyp == "Adresse" && GEObüroMain.LizenzManager.Module.BSMULTIN)
					{
						int firmaId = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
						@where = (firmaId >= 0)
							? string.Format(@"(#Auftrag is null or #Auftrag in(
	select GBAuftrag.ID 
	from gbauftrag 
	where #firma={0}))", firmaId)
							: "";
					}

					// Without the right to see that process type, a condition excluding it is
					// added with AND, or starts the where clause.
					if (!GEObüroMain.meineRechte.XDRUVorgängeAnzeigen)
					{
						if (!string.IsNullOrEmpty(@where))
							@where += " AND ";
						else if (@where == null)
							@where = string.Empty;
						@where += string.Format("(#Vorgangsart <> {0})", 10004);
					}

					// Filter must not be null here; the constructor sets it to empty only outside
					// design mode.
					if (Filter.Length > 0)
						statement = statement + " where " + Filter;

					return statement;
				}
			}

			/// <summary>
			/// Besides requerying on visibility changes and setting headers, default order and the
			/// firm-filter subscription, it builds lazily created repositories. The process-type
			/// manager and the process manager share one repository instance.
			/// </summary>
			public GBVorgangListe()
			{
				RegisterCommands();
				this.VisibleChanged += new EventHandler(evtlRequery);

				MappingHeaderTextHash.Add("GEZAHLT", ml.ml_string(1867, "Gezahlt"));
				MappingHeaderTextHash.Add("KORRESPONDENZNR", ml.ml_string(1465, "Nummer"));
				MappingHeaderTextHash.Add("#VORGANGSART", ml.ml_string(2167, "Art"));

				if (!Designer.DesignMode)
				{
					Order = "EditDatum,t.ID";

					if (GEObüroMain.LizenzManager.Module.BSMULTIN)
					{
						GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged += new EventHandler(AuftragFilterCombobox_SelectedIndexChanged);
					}
					Filter = string.Empty;
				}

				var repository = new Lazy<VorgangsartRepository>(
						() => new VorgangsartRepository(GBDB.Instance)
					);

				var vorgangsartManager = new Lazy<DAL.VorgangsartManager>(
						() => new DAL.VorgangsartManager(repository)
					);

				vorgangsManager = new Vorgangs.VorgangsManager(repository, vorgangsartManager);
			}

			protected override void Dispose (bool disposing)
			{
 				 if (disposing)
				{
					if (GEObüroMain.LizenzManager.Module.BSMULTIN)
					{
						// Delegates compare equal by target and method, so this new handler
						// removes the one added in the constructor and the main form's combo box
						// stops referring to this list.
						GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged -= new EventHandler(AuftragFilterCombobox_SelectedIndexChanged);
					}
				}
				base.Dispose (disposing);
			}

			void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
			{
				if (_currentelem != null && _currentelem.ElementTyp == "Adresse")
				{
					Requery();
				}
			}

			private List<string> spaltenNamenLower = new List<string>();
			/// <summary>
			/// Column names of GBVorgang are read once, lowercased, from a query used only for its
			/// columns; later calls do nothing while the list is filled.
			/// </summary>
			private void FillSpaltenName()
			{
				if (spaltenNamenLower.Count == 0)
				{
					using (DataTable vorgangTable = GBDB.Instance.CreateTableAndFill("SELECT * FROM GBVorgang WHERE ID = -1"))
					{
						foreach (DataColumn c in vorgangTable.Columns)
						{
							spaltenNamenLower.Add(c.ColumnName.ToLower() );
						}
					}
				}
			}

			public override void SetSelect(SelectEventArgs e)
			{
				// objektID is kept for GetBeträgeStatement. @where is cleared after the base call
				// and is rebuilt in selectbase.
				objektID = e.ElementId;
				base.SetSelect(e);
				@where = "";

				FillSpaltenName();

				if ( !(IsAuftragsProjekt) )
				{
					//Sagt, welcher Auftrag grad in Eingabe ist, um doppelte Eingangsrechnungen abzufangen
					Windows.Forms.Controls.Vorgang.TrackChangesAuftragID = (e.ElementTyp == "Auftrag") ? Convert.ToInt32(e.ElementId) : 0;
				}
			}

			protected override void AfterSelect()
			{
				DataColumnCollection dc = ds.Tables[0].Columns;

				// The order of these calls matters. Moving #Vorgangsart to 7 after Status pushes
				// Status to 8, and moving Betrag to 11 after Gezahlt leaves Betrag at 11 and
				// Gezahlt at 12.
				dc["#Dokument"].SetOrdinal(0);
				dc["EditDatum"].SetOrdinal(1);
				dc["Status"].SetOrdinal(7);
				dc["#Vorgangsart"].SetOrdinal(7);
				dc["Gezahlt"].SetOrdinal(11);
				dc["Betrag"].SetOrdinal(11);

				base.AfterSelect();
			}

			protected override void OnParentChanged(EventArgs e)
			{
 				 base.OnParentChanged(e);

 				 // The handler is removed before it is added, so repeated parent changes leave
 				 // exactly one subscription on the form.
 				 Form f = FindForm();
				if (f != null)
				{
					f.Activated -= new EventHandler(evtlRequery);
					f.Activated += new EventHandler(evtlRequery);
				}
			}

			private void evtlRequery(object sender, EventArgs e)
			{
				if (!Visible || _currentelem == null)
					return;

				//Falls kein Vorgang geöffnet wurde, dann nicht requeryen
				if (!Windows.Forms.Controls.Vorgang.Changed)
					return;

				//Damit beim Neuerstellen (_Nichtigkeit) des Vorgangs der neue Vorgang noch in der Liste verbleibt
				if (HasChanges())
					return;

				Requery();
			}

			/// <summary>
			/// Clears the shared change flag before reloading, so later form activations skip
			/// requerying until a process changes again.
			/// </summary>
			protected override void Requery()
			{
				Windows.Forms.Controls.Vorgang.Changed = false;
				base.Requery();
			}

			/// <summary>
			/// On an object form, the object's read-only state decides. Otherwise a temporary order
			/// combo is loaded for the row's order and the first item's archive flag is used. With
			/// no items, the base result stands.
			/// </summary>
			protected override bool IsArchiviert(object currentRow)
			{
				bool archiviert = base.IsArchiviert(currentRow);

				GBObjekt gbo = ((FormDetail)FindForm()).ObjektControl as GBObjekt;
				if (gbo != null)
				{
					archiviert = gbo.ReadOnly;
				}
				else
				{
					var combo = new GBComboBoxAuftrag();

					var row = (DataRow)currentRow;
					combo.LoadComboList(row["#Auftrag"]);
					if (combo.Items.Count > 0)
					{
						combo.SelectedIndex = 0;
						archiviert = ((ItemTextColorComboBox.TextColorComboItem)combo.SelectedItem).Archiviert;
					}
				}
				return archiviert;
			}

			#region CommandBinding...

			private bool IsNasVorgangsart(int vorgangsartID)
			{
				return vorgangsartID == (int)Contracts.Vorgangsart.NAS;
			}

			private bool IsERechnungVorgangsart(int vorgangsartID)
			{
				return vorgangsartID == (int)Contracts.Vorgangsart.XRechnung || vorgangsartID == (int)Contracts.Vorgangsart.ZUGFeRD;
			}

			private bool IsRechnungsVorgangsart(int vorgangsartID)
			{
				return Vorgangs.VorgangsController.IsRechnungsVorgangsart(vorgangsartID, false, false);
			}

			private ICommand RechnungsdatenImportCommand;


			private ICommand VorgangBearbeitenCommand;
			/// <summary>
			/// Editing is offered only for processes that are not archived and whose type is not an
			/// invoice type.
			/// </summary>
			private void AddMenuItemVorgangBearbeiten(int vorgangsart, bool archiviert, List<ContextMenuItem> mItems)
			{
				if (!archiviert && !IsRechnungsVorgangsart(vorgangsart))
				{
					mItems.Add(CreateContextMenu(VELVORA.GEObüro.Forms.Behaviors.VorgangBearbeiten.Text, VELVORA.GEObüro.Forms.Behaviors.VorgangBearbeiten.Icon, menuEditVorgang_Click));
				}
			}

			private ICommand RechnungAnzeigenCommand;
			private ICommand AnsatzAnzeigenCommand;

			private void AddMenuItemAnsatz(DataRow currentRow, List<ContextMenuItem> mItems)
			{
				// The rate-sheet entry appears only when the row is linked to invoice data; DBNull
				// fails the int test.
				if (currentRow["#Rechnungsdaten"] is int)
				{
					mItems.Add(CreateContextMenu(VELVORA.GEObüro.Forms.Behaviors.AnsatzAnzeigen.Text, VELVORA.GEObüro.Forms.Behaviors.AnsatzAnzeigen.Icon, menuEditAnsatz_Click));
				}
			}

			private ICommand RechnungStornierenCommand;
			private ICommand KontoauszügeCommand;


			private GBComboBox vorgangsArtSpalteComboBox;




			private VELVORA.GEObüro.Vorgangs.VorgangsManager vorgangsManager;

			private ICommand StartVorgangCommand;
			private ICommand VorOrtTerminCommand;

			private void AddMenuItemVorOrtTermin(DataRow currentRow, List<ContextMenuItem> mItems)
			{
				// The as-cast turns DBNull or a missing value into null, so only a true flag adds
				// the menu entry.
				if (currentRow["VorOrtTermin"] as bool? == true)
				{
					mItems.Add(CreateContextMenu(VELVORA.GEObüro.Forms.Behaviors.VorOrtTerminAnzeigen.Text, VELVORA.GEObüro.Forms.Behaviors.VorOrtTerminAnzeigen.Icon, menuGrenztermine_Click));
				}
			}


			private ICommand ERechnungBearbeitenCommand;



			private DateTime lastDatum = DateTime.Today;

			#endregion
		}

	}
}
