/*
 * Edits the estimate grid of an order: one row per employee group and inside/outside flag, with
 * planned hours, rate and derived amounts, plus one side-cost row (group -2) and one sum row
 * (group -3). Rows come from an order-type template (AddVorbelegung), from hours already booked
 * and from user edits. rowCalc derives the amounts, and the sum row is dropped on row changes and
 * rebuilt afterwards. Before the code writes to the table itself, it detaches the table events and
 * reattaches them afterwards. SaveChanges writes group rows to GBSchätzung and the side-cost
 * amount to GBAuftrag, then empties the table; GBVorgangListe only adjusts loaded filter settings.
 */
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag :
        ZusammenfassungGBObjekt,
        IAuftragControl,
        VELVORA.Core.Contracts.Settings.ISettingItemGenerator
    {
        public partial class GBSchätzungListe :
            GBXXXListe
        {
            /// <summary>
            /// Issues one OLE DB command per group row, chosen by its RowState: insert with the
            /// order id, update by ID, or delete by original ID. Unchanged rows get no command text
            /// and are skipped. The side-cost row is never written to GBSchätzung; only its
            /// Planbetrag goes to GBAuftrag.nebenkosten. Because the table is emptied at the end,
            /// the grid must be reloaded before further editing.
            /// </summary>
            public override void SaveChanges()
            {
                // Stays 0 when there is no side-cost row, so nebenkosten is then written as 0.
                decimal nk = 0;

                string insertsql = @"insert into GBSchätzung(#auftrag,#mitarbeitergruppe,Stundensatz,Dauer,Bemerkung, Aussen) values(?,?,?,?,?,?)";
                string updatesql = "update gbschätzung set #mitarbeitergruppe=?,Stundensatz=?, Dauer=?, Bemerkung =?, Aussen=? where ID=?";
                string deletesql = "delete gbschätzung where ID=?";

                // Handlers stay detached for the whole save and are attached again only after the
                // rows are cleared.
                removeRowEvents();
                foreach (System.Data.DataRow kopfrow in DataSet.Tables[0].Rows)
                {
                    // Group id > -1 marks a real group row and -2 the side-cost row; any other id,
                    // such as the sum row's -3, is neither saved nor read.
                    int MitarbeitergruppenID = (int)getRowObject(kopfrow, "#Mitarbeitergruppe");
                    if (MitarbeitergruppenID > -1)
                    {
                        // Created with empty text so that the check below can skip rows for which
                        // no RowState case set a statement.
                        System.Data.OleDb.OleDbCommand cmd = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand("");
                        // getDouble yields 0 for anything that is not a boxed double, so an empty
                        // Planstunden cell is stored as 0 hours.
                        double planstunden = getDouble(getRowObject(kopfrow, "Planstunden"));
                        switch (kopfrow.RowState)
                        {
                            case System.Data.DataRowState.Added:
                                cmd.CommandText = insertsql;
                                // Parameters are positional and must follow the placeholder order
                                // of insertsql: order, group, rate, hours, remark, flag.
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(_auftragsID));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(MitarbeitergruppenID));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Stundensatz"]));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(planstunden));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Bemerkung"]));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Aussen"]));
                                break;
                            case System.Data.DataRowState.Deleted:
                                cmd.CommandText = deletesql;
                                // A deleted row only exposes its original version; reading the
                                // current ID would throw, hence the explicit
                                // DataRowVersion.Original.
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["ID", System.Data.DataRowVersion.Original]));
                                break;
                            case System.Data.DataRowState.Modified:
                                cmd.CommandText = updatesql;
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(MitarbeitergruppenID));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Stundensatz"]));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(planstunden));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Bemerkung"]));
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["Aussen"]));
                                // ID is added last to match the trailing "where ID=?" in
                                // updatesql.
                                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(kopfrow["id"]));
                                break;
                        }
                        if (cmd.CommandText != "")
                        {
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else if (MitarbeitergruppenID == -2)
                    {
                        // If several side-cost rows exist, the amount of the last one in table
                        // order is kept; getDecimal turns a non-decimal cell into 0.
                        nk = getDecimal(getRowObject(kopfrow, "Planbetrag"));
                    }
                }

                string updatenebenkosten = "update GBauftrag set nebenkosten=? where ID=?";

                System.Data.OleDb.OleDbCommand cmdnebenkosten = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand(updatenebenkosten);
                cmdnebenkosten.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(nk));
                cmdnebenkosten.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(_auftragsID));
                // Runs even when no row changed, so nebenkosten is always overwritten with nk.
                cmdnebenkosten.ExecuteNonQuery();

                hasChanges = false;
                ds.Tables[0].Rows.Clear();

                addRowEvents();
            }

            /// <summary>
            /// Writes a small table with the fixed price (only while the fixed-price box is
            /// enabled) and the done value before the base report output.
            /// </summary>
            public override bool WriteReport(Reports.ReportWriter rp)
            {
                rp.OpenTag("TABLE");
                if (this.Auftrag.textboxFestpreis.Enabled)
                    rp.WritePaar(GEObüro.ML.ml.ml_string(2178, "Festpreis: "), this.Auftrag.textboxFestpreis.Value);
                rp.WritePaar(GEObüro.ML.ml.ml_string(2179, "erledigt: "), Erledigt);
                rp.CloseTag();
                return base.WriteReport(rp);

            }

            /// <summary>
            /// Replaces the sum row: the old one is removed, AddSumme builds a new one over the
            /// four amount and hour columns, and it is tagged with group -3. SummeCreated is raised
            /// even when AddSumme returns null.
            /// </summary>
            private void CreateSumme()
            {
                removeRowEvents();

                // Only a row still attached to the table can be removed; a detached leftover is
                // just replaced.
                if (summenRow != null && summenRow.RowState != System.Data.DataRowState.Detached)
                    DataSet.Tables[0].Rows.Remove(summenRow);

                summenRow = AddSumme(DataSet.Tables[0], "Planstunden", "Planbetrag", "Auftragstunden", "Auftragswert");

                if (summenRow != null)
                {
                    // -3 keeps the sum row out of every "> -1" group check and out of the
                    // side-cost checks on -2.
                    summenRow["#Mitarbeitergruppe"] = "-3";
                    // Damit es keine DataRowState.Modified Zeile gibt.
                    summenRow.AcceptChanges();
                }

                addRowEvents();

                OnSummeCreated();
            }

            /// <summary>
            /// Returns true, meaning "do not load", only when a template group already has a
            /// non-deleted row and the user declines. The first match ends both loops, so the user
            /// is asked at most once; with no match it returns false without asking.
            /// </summary>
            private bool GruppeSchonDa(System.Data.DataTable schätzTable)
            {
                System.Data.DataTable kalkTab = DataSet.Tables[0];

                foreach (System.Data.DataRow vorbelRow in schätzTable.Rows)
                {
                    foreach (System.Data.DataRow kalkRow in kalkTab.Rows)
                    {
                        if ((kalkRow.RowState != System.Data.DataRowState.Deleted) &&
                            (kalkRow["#Mitarbeitergruppe"].Equals(vorbelRow["#Mitarbeitergruppe"])))
                            return !ConfirmMessage(GEObüro.ML.ml.ml_string(2182, "Mindestens eine Mitarbeitergruppe schon vorhanden! Trotzdem einlesen?"));
                    }
                }
                return false;
            }
            /// <summary>
            /// Rescales planned hours when the done percentage changes. Target total = 100 * booked
            /// hours / percentage, e.g. 40 booked hours at 50 gives 80 planned hours. With a
            /// previous non-zero value each group row is scaled proportionally to its share; with a
            /// previous value of 0 the gap to the target is split evenly.
            /// </summary>
            private void AfterSetErledigt(double oldvalue, double value)
            {
                if (oldvalue != value)
                {
                    if (oldvalue != 0.0)
                    {
                        removeRowEvents();
                        double erledigt;
                        // A new value of 0 sets the target to 0, so every group row ends with 0
                        // planned hours.
                        if (value != 0.0)
                            erledigt = 100.0 * getDouble(summenRow["Auftragstunden"]) / value;
                        else
                            erledigt = 0.0;

                        double planSumme = this.getDouble(summenRow["Planstunden"]);
                        foreach (System.Data.DataRow kalkRow in DataSet.Tables[0].Rows)
                        {
                            if ((kalkRow.RowState != System.Data.DataRowState.Deleted)
                                 && ((int)kalkRow["#mitarbeitergruppe"] > -1))
                            {
                                double oldplan = this.getDouble(kalkRow["Planstunden"]);
                                // Proportional scaling, e.g. target 80, planned total 60, row with
                                // 20 hours: 80 * 20 / 60 = 26.67. A planned total of 0 yields 0
                                // for every row.
                                kalkRow["Planstunden"] = planSumme != 0.0 ? erledigt * oldplan / planSumme : 0.0;
                                rowCalc(kalkRow);
                            }
                        }
                        CreateSumme();
                        addRowEvents();
                    }
                    else
                    {
                        removeRowEvents();

                        // value cannot be 0 here: it differs from oldvalue, which is 0 in this
                        // branch.
                        double soll = 100.0 * getDouble(summenRow["Auftragstunden"]) / value;
                        double ist = getDouble(summenRow["Planstunden"]);

                        int gruppenzahl = 0;
                        foreach (System.Data.DataRow kalkRow in DataSet.Tables[0].Rows)
                        {
                            if ((kalkRow.RowState != System.Data.DataRowState.Deleted)
                                    && ((int)kalkRow["#mitarbeitergruppe"] > -1))
                                gruppenzahl++;
                        }
                        // Without any group row nothing is distributed; only the sum row is
                        // rebuilt.
                        if (gruppenzahl != 0)
                        {
                            foreach (System.Data.DataRow kalkRow in DataSet.Tables[0].Rows)
                            {
                                if ((kalkRow.RowState != System.Data.DataRowState.Deleted)
                                     && ((int)kalkRow["#mitarbeitergruppe"] > -1))
                                {
                                    // With no earlier rate to scale from, each group gets an
                                    // equal share of soll - ist added, e.g. (80 - 20) / 3 = 20.
                                    kalkRow["Planstunden"] = getDouble(kalkRow["Planstunden"]) + (soll - ist) / gruppenzahl;
                                    rowCalc(kalkRow);
                                }
                            }
                        }

                        CreateSumme();
                        addRowEvents();

                    }
                }
            }

            /// <summary>
            /// Keeps the sum row's planned-hours total constant after the current row is edited.
            /// Group rows are read in grid view order; the current row's hours are kept, and the
            /// excess of the current total over the constant total is taken from the other rows.
            /// Example: constant 60, current row now 30, others 10 and 40: diff 20 over 2 rows; 10
            /// drops to 0 (share 10), 40 drops to 30 (remaining 10); total 30 + 0 + 30 = 60.
            /// </summary>
            private void modifyDependendCells()
            {
                System.Data.DataView dav = (DataGrid.CurrencyManager.List as System.Data.DataView);
                double planSumme = this.getDouble(summenRow["Planstunden"]);
                double currplanSumme = 0.0;
                double currplanSumme2 = -1.0;
                System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double>>();

                // rowIndex counts every view row, including side-cost and sum rows, so it lines up
                // with the grid's row number.
                int activeRowIndex = DataGrid.CurrentCell.RowNumber;
                int rowIndex = 0;
                foreach (System.Data.DataRowView ary in dav)
                {
                    if ((ary.Row.RowState != System.Data.DataRowState.Deleted) && (ary["#mitarbeitergruppe"] is int) && ((int)ary["#mitarbeitergruppe"] > -1))
                    {
                        double plan = this.getDouble(ary["Planstunden"]);
                        if (rowIndex != activeRowIndex)
                            list.Add(new System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double>(ary, plan));
                        else
                            currplanSumme2 = plan;
                        currplanSumme += plan;
                    }
                    rowIndex++;
                }

                int index = list.Count;

                double diff = currplanSumme - planSumme;
                // Nothing happens when the totals already match or when the current row is the
                // only group row.
                if ((diff != 0.0) && (index != 0))
                {
                    // A single row may not exceed the constant total; its cell is reset to the
                    // total after a message.
                    if (currplanSumme2 > planSumme)
                    {
                        System.Windows.Forms.MessageBox.Show(GEObüro.ML.ml.ml_string(2018, "Die angegebenen Stunden dürfen die konstante Planstundensumme nicht übersteigen!"));
                        dav[activeRowIndex]["Planstunden"] = planSumme;
                    }

                    // Ascending order lets small rows be handled first: a row whose hours are
                    // below its share is set to 0 and its whole value is subtracted from diff, so
                    // the rest is split over fewer later rows.
                    list.Sort((System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double> x, System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double> y) => { return x.Value.CompareTo(y.Value); });

                    for (int i = 0; i < list.Count; i++)
                    {
                        double neuplan = 0.0;
                        // With a negative diff (hours were reduced) no value is below the share,
                        // so each other row gains an equal part, e.g. diff -20 over 2 rows adds 10
                        // to each.
                        if (list[i].Value < diff / index)
                            diff -= list[i].Value;
                        else
                        {
                            neuplan = list[i].Value - diff / index;
                            diff -= diff / index;
                        }
                        System.Data.DataRowView ary = list[i].Key;
                        list[i] = new System.Collections.Generic.KeyValuePair<System.Data.DataRowView, double>(ary, neuplan);
                        index--;
                    }

                    // New values are written in a second pass, after all shares were computed from
                    // the captured hours.
                    for (int i = 0; i < list.Count; i++)
                        list[i].Key["Planstunden"] = list[i].Value;
                }

            }

            /// <summary>
            /// Removes first so that each handler is attached at most once; removing a handler that
            /// is not attached has no effect.
            /// </summary>
            private void addRowEvents()
            {
                removeRowEvents();
                DataSet.Tables[0].RowChanging += GBSchätzungListe_RowChanging;
                DataSet.Tables[0].RowChanged += GBSchätzungListe_RowChanged;
                DataSet.Tables[0].RowDeleted += GBSchätzungListe_RowDeleted;
            }

            private void removeRowEvents()
            {
                DataSet.Tables[0].RowChanging -= GBSchätzungListe_RowChanging;
                DataSet.Tables[0].RowChanged -= GBSchätzungListe_RowChanged;
                DataSet.Tables[0].RowDeleted -= GBSchätzungListe_RowDeleted;
            }

            /// <summary>
            /// Accepts only a boxed double; DBNull, null and other numeric types give 0.
            /// </summary>
            private double getDouble(object o)
            {
                if (o is double)
                    return (double)o;
                return 0.0;
            }
            /// <summary>
            /// Same rule for decimal: any other content, including DBNull, gives 0.
            /// </summary>
            private decimal getDecimal(object o)
            {
                if (o is decimal)
                    return (decimal)o;
                return 0.0M;
            }

            /// <summary>
            /// Deleted rows are skipped because their current values cannot be read.
            /// </summary>
            private void tableCalc(System.Data.DataTable table)
            {
                foreach (System.Data.DataRow kalkRow in table.Rows)
                {
                    if (kalkRow.RowState != System.Data.DataRowState.Deleted)
                        rowCalc(kalkRow);
                }
            }

            /// <summary>
            /// Planbetrag = rate * planned hours and Auftragswert = rate * booked hours, e.g. 85.50
            /// * 4 = 342.00. The rate goes through double for the multiplication and the result
            /// back to decimal. processRowCalc blocks re-entry while these writes fire row events
            /// that lead back here.
            /// </summary>
            private void rowCalc(System.Data.DataRow row)
            {
                if (!processRowCalc)
                {
                    processRowCalc = true;
                    // Equals(-2) holds only for a cell containing a boxed int -2; the side-cost
                    // row keeps its own Planbetrag and Auftragswert.
                    if (!row["#mitarbeitergruppe"].Equals(-2)) // Nicht für Nebenkosten
                    {
                        row["Planbetrag"] = System.Convert.ToDecimal(System.Convert.ToDouble(getDecimal(row["Stundensatz"])) * getDouble(row["Planstunden"]));
                        row["Auftragswert"] = System.Convert.ToDecimal(System.Convert.ToDouble(getDecimal(row["Stundensatz"])) * getDouble(row["Auftragstunden"]));
                    }
                    processRowCalc = false;
                }
            }

            /// <summary>
            /// Replaces the side-cost row reference: the old row leaves the undeletable list, and
            /// the new row gets the given amount as Planbetrag and the sum of GBNebenkosten as
            /// Auftragswert. AcceptChanges makes it Unchanged, so it does not count as an added
            /// row.
            /// </summary>
            private void addNebenkostenRow(System.Data.DataTable table, object nebenkosten)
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

            /// <summary>
            /// Sucht alle vorhandenen Zeiten im Auftrag und fügt neue Zeilen mit diesen in 
            /// die Schätzung ein.
            /// </summary>
            private void addGeleisteteStundenRow(System.Data.DataTable table)
            {
                // Picks the outside or inside rate of the group, depending on the Aussen flag of
                // the booked activity type.
                string aussenCase = "CASE WHEN A.AUSSEN=1 THEN GBMitarbeitergruppeStundensatz.StundensatzAussen ELSE GBMitarbeitergruppeStundensatz.StundensatzInnen END";

                // Sums booked hours of this order per group (the "abrechnen_als" group, else the
                // employee's group) and per inside/outside flag. The right join to GBSchätzung
                // with "t.ID IS NULL" keeps only combinations that have no stored estimate row
                // yet. Rates come from the group rate table.
                string getAuftragssettings = @"
SELECT #Mitarbeitergruppe, Aussen
	, MAX(Stundensatz) Stundensatz
	, MAX([urspr._Stundensatz]) [urspr._Stundensatz]
	, SUM(Auftragstunden) Auftragstunden
FROM (
	select t.ID, 
		ISNULL(t.[#Auftrag], A.#xx) AS #Auftrag, 
		ISNULL(t.[#Mitarbeitergruppe], A.#Mitarbeitergruppe) AS #Mitarbeitergruppe, 
		ISNULL(t.Stundensatz, " + aussenCase + @") AS Stundensatz, 
		" + aussenCase + @" AS [urspr._Stundensatz], 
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
GROUP BY #Mitarbeitergruppe,Aussen";

                System.Data.OleDb.OleDbCommand cmd = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand(getAuftragssettings);
                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(_auftragsID));
                using (System.Data.OleDb.OleDbDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Looks for an in-memory row with the same group and flag; this also
                        // matches rows added earlier in the same edit that are not yet in the
                        // database.
                        string searchfor = string.Format("[#Mitarbeitergruppe]={0} AND Aussen={1}", rdr["#Mitarbeitergruppe"], rdr["Aussen"]);
                        System.Data.DataRow[] foundRows = table.Select(searchfor);
                        // New combination: a row with the rates and booked hours but no planned
                        // hours.
                        if (foundRows.Length == 0)
                        {
                            System.Data.DataRow row = table.NewRow();
                            row["#Mitarbeitergruppe"] = rdr["#Mitarbeitergruppe"];
                            row["Stundensatz"] = rdr["Stundensatz"];
                            row["urspr._Stundensatz"] = rdr["urspr._Stundensatz"];
                            row["Auftragstunden"] = rdr["Auftragstunden"];
                            row["Aussen"] = rdr["Aussen"];
                            table.Rows.Add(row);
                        }
                        else
                        {
                            // Existing row: only the booked hours are refreshed; planned hours and
                            // rate stay as edited.
                            foundRows[0]["Auftragstunden"] = rdr["Auftragstunden"];
                        }
                    }
                }
            }
            /// <summary>
            /// Reads the group's outside or inside rate for the given rate set; no row or a
            /// non-decimal value gives 0.
            /// </summary>
            private decimal GetStundensatzFor(int gruppenID, int stundensatzId, bool aussen)
            {
                string sp = aussen ? "StundensatzAussen" : "StundensatzInnen";
                string str = $@"
select {sp} 
from GBMitarbeitergruppeStundensatz 
where #Mitarbeitergruppe = {gruppenID} AND #Stundensatz = {stundensatzId}";
                object scalar = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand(str).ExecuteScalar();
                if (scalar is decimal)
                    return (decimal)scalar;
                return 0.0M;
            }
            /// <summary>
            /// Sums all side-cost amounts of the order; with no rows SUM yields DBNull, which
            /// becomes 0.
            /// </summary>
            private decimal calcNebenkosten()
            {
                string sql = "select sum(Betrag) from GBNebenkosten where #Auftrag in (?)";

                System.Data.OleDb.OleDbCommand cmd = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand(sql);
                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(_auftragsID));
                object o = cmd.ExecuteScalar();
                if (!(o is System.DBNull))
                    return System.Convert.ToDecimal(o);
                return 0.0M;
            }

            /// <summary>
            /// Booked hours, order value and original rate are read-only everywhere. On the
            /// side-cost row, group, rate, planned hours and remark are locked while Planbetrag
            /// stays editable; on any other row Planbetrag is locked because rowCalc derives it.
            /// </summary>
            private bool IsReadOnlyCell(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle cs, System.Data.DataRowView row)
            {
                string name = cs.MappingName;
                if (name == "Auftragstunden" || name == "Auftragswert" || name == "urspr._Stundensatz")
                    return true;
                if (row.Row["#Mitarbeitergruppe"].Equals(-2))
                {
                    name = cs.MappingName;
                    if (name == "#Mitarbeitergruppe" || name == "Stundensatz" || name == "Planstunden" || name == "Bemerkung")
                        return true;
                }
                else if (cs.MappingName == "Planbetrag")
                    return true;
                return false;
            }

            /// <summary>
            /// Applies the order type's template. _nkVorbelegung is taken over even when the rows
            /// are not applied. If the template has rows and the user does not abort over
            /// duplicates, each template row is applied once for outside and once for inside.
            /// Booked-hours rows are then added, the side-cost row is replaced and the sum row is
            /// rebuilt.
            /// </summary>
            public void AddVorbelegung(object auftragsArtID)
            {
                GBAuftragsart.Schätzungsvorbelegung vorbelegung = GBAuftragsart.GetVorbelegungByID(auftragsArtID);

                _nkVorbelegung = vorbelegung.Nebenkosten;
                if (vorbelegung.Vorbelegungen != null && !GruppeSchonDa(vorbelegung.Vorbelegungen.Tables[0]))
                {
                    removeRowEvents();

                    // IndexOf guards against removing a sum row that is null or no longer in the
                    // table.
                    if (DataSet.Tables[0].Rows.IndexOf(summenRow) > -1)
                        DataSet.Tables[0].Rows.Remove(summenRow);
                    summenRow = null;

                    // The rate set comes from the first row of the order's own table and must be
                    // an int.
                    int stundenSatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];

                    foreach (System.Data.DataRow organisationRow in vorbelegung.Vorbelegungen.Tables[0].Rows)
                    {
                        SetVorbelegung(
                            stundenSatzId,
                            organisationRow,
                            true);

                        SetVorbelegung(
                            stundenSatzId,
                            organisationRow,
                            false);
                    }
                    addGeleisteteStundenRow(DataSet.Tables[0]);
                    // The existing side-cost row is dropped and rebuilt so that it carries the
                    // template amount.
                    DataSet.Tables[0].Rows.Remove(nebenkostenRow);
                    addNebenkostenRow(DataSet.Tables[0], _nkVorbelegung);
                    CreateSumme();

                    addRowEvents();
                }
                else
                {
                    // The user is offered to define a template only when it is completely empty;
                    // if rows exist but the user declined, nothing happens.
                    if (vorbelegung.Nebenkosten == 0.0m && vorbelegung.Vorbelegungen == null && ConfirmMessage(GEObüro.ML.ml.ml_string(2183, "Keine Vorbelegung vorhanden! Jetzt definieren?")))
                        Windows.Forms.FormDetail.CreateFormDetail("Auftragsart", auftragsArtID.ToString());
                }
            }

            /// <summary>
            /// Takes StundenAussen or StundenInnen from the template row and does nothing unless it
            /// holds a double. A live row with the same group and flag is reused, otherwise a new
            /// one is added. Planned hours and rate are then overwritten from the template and the
            /// rate table, booked hours are fetched and amounts recalculated.
            /// </summary>
            private void SetVorbelegung(int stundenSatzId, System.Data.DataRow dr, bool aussen)
            {
                object planStunden = aussen ? dr["StundenAussen"] : dr["StundenInnen"];

                if (planStunden is double)
                {
                    System.Data.DataRow newrow = null;
                    // bool.ToString gives "True" or "False", which the DataTable filter reads as
                    // boolean literals.
                    foreach (System.Data.DataRow kalkRow in DataSet.Tables[0].Select("Aussen=" + aussen.ToString()))
                    {
                        if (kalkRow.RowState != System.Data.DataRowState.Deleted
                            && kalkRow["#Mitarbeitergruppe"].ToString() == dr["#Mitarbeitergruppe"].ToString())
                        {
                            newrow = kalkRow;
                            break;
                        }
                    }
                    if (newrow == null)
                    {
                        newrow = DataSet.Tables[0].NewRow();
                        newrow["#Mitarbeitergruppe"] = dr["#Mitarbeitergruppe"];
                        newrow["Aussen"] = aussen;
                        DataSet.Tables[0].Rows.Add(newrow);
                    }
                    newrow["Planstunden"] = planStunden;
                    newrow["Stundensatz"] = GetStundensatzFor((int)dr["#Mitarbeitergruppe"], stundenSatzId, aussen);
                    // Without booked hours this stores DBNull, which getDouble later treats as 0
                    // in rowCalc.
                    newrow["Auftragstunden"] = getAuftragstunden((int)newrow["#Mitarbeitergruppe"]);
                    rowCalc(newrow);
                }
            }

            /// <summary>
            /// Runs the query built on selectbase for this order and group and returns
            /// Auftragstunden of the first result row, or DBNull when there is none.
            /// </summary>
            private object getAuftragstunden(int mitarbeiterGruppeID)
            {
                object auftragstunden = System.DBNull.Value;
                string str = $@"
select {selectbase}
where #auftrag=? and a.#mitarbeitergruppe={mitarbeiterGruppeID}";
                System.Data.OleDb.OleDbCommand cmd = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.CreateCommand(str);
                cmd.Parameters.Add(GEObüro.Data.OleDb.GBDB.Instance.CreateParameter(_auftragsID));
                using (System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        auftragstunden = dr["Auftragstunden"];
                    }
                }
                return auftragstunden;
            }

            /// <summary>
            /// After a group is chosen, an empty cell falls back to the column default. For an int
            /// group, the group's original rate for the order's rate set and the row's flag becomes
            /// the current rate, and booked hours are fetched. Amounts are recalculated here only
            /// when booked hours were found.
            /// </summary>
            private void csMitarbeitergruppe_AfterCommit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
            {
                System.Data.DataRowView view = e.Row as System.Data.DataRowView;
                System.Data.DataRow row = view.Row;
                if (row["#Mitarbeitergruppe"] is System.DBNull)
                    view.Row["#Mitarbeitergruppe"] = row.Table.Columns["#Mitarbeitergruppe"].DefaultValue;
                if (row["#Mitarbeitergruppe"] is int)
                {
                    int stundenSatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];
                    // Aussen must hold a bool here; the cast does not accept DBNull.
                    row["urspr._Stundensatz"] = GetStundensatzFor((int)row["#Mitarbeitergruppe"], stundenSatzId, (bool)row["Aussen"]);
                    row["Stundensatz"] = row["urspr._Stundensatz"];
                    object auftragstunden = getAuftragstunden((int)row["#Mitarbeitergruppe"]);
                    if (!(auftragstunden is System.DBNull))
                    {
                        row["Auftragstunden"] = auftragstunden;
                        rowCalc(row);
                    }
                }
            }

            /// <summary>
            /// Recomputes the row's amounts after any column with this handler commits a value.
            /// </summary>
            private void cs_AfterCommit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs e)
            {
                System.Data.DataRowView view = e.Row as System.Data.DataRowView;
                rowCalc(view.Row);
            }

            /// <summary>
            /// Adds display entries for the side-cost id -2 and the sum id -3 when missing, so the
            /// group column can show those rows.
            /// </summary>
            private void comboboxMitarbeitergruppe_DisplayTableChanged(object sender, System.EventArgs e)
            {
                System.Collections.SortedList list = ((VELVORA.Core.Forms.Controls.GEObüroComboBox)sender).Displaytable;
                if (!list.Contains(-2))
                {
                    VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem item = new VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem(GEObüro.ML.ml.ml_string(2804, "< Nebenkosten >"), -2);
                    list.Add(-2, item);
                }
                if (!list.Contains(-3))
                {
                    VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem item = new VELVORA.Core.Forms.Controls.BaseComboBox.ComboItem(GEObüro.ML.ml.ml_string(1679, "Summe"), -1);
                    list.Add(-3, item);
                }
            }

            /// <summary>
            /// Any change to a row other than the sum row drops the sum row, unless the grid is
            /// sorting, so no stale total stays visible. Events are detached around the removal so
            /// it does not re-enter this handler; the row is rebuilt later by CreateSumme.
            /// </summary>
            private void GBSchätzungListe_RowChanging(object sender, System.Data.DataRowChangeEventArgs e)
            {
                if (!Grid.IsSorting && (e.Row != summenRow) && (summenRow != null))
                {
                    removeRowEvents();
                    DataSet.Tables[0].Rows.Remove(summenRow);
                    summenRow = null;
                    addRowEvents();
                }
            }

            /// <summary>
            /// On add, change or rollback of a live row, amounts are recomputed with events
            /// detached, so rowCalc's own writes fire no handlers. Rows whose SummenSpaltenName
            /// cell holds true are skipped; DBNull there does not count as true.
            /// </summary>
            private void GBSchätzungListe_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
            {
                if (!Grid.IsSorting)
                {
                    if (e.Action == System.Data.DataRowAction.Add
                        || e.Action == System.Data.DataRowAction.Change
                        || e.Action == System.Data.DataRowAction.Rollback)
                    {
                        if ((e.Row.RowState != System.Data.DataRowState.Detached)
                            && (e.Row.RowState != System.Data.DataRowState.Deleted))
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
            /// The sum row is ensured before the redistribution because modifyDependendCells reads
            /// its Planstunden. It is ensured again afterwards because the redistribution's writes
            /// can fire RowChanging, which drops it.
            /// </summary>
            private void DataGrid_CurrentCellChanged(object sender, System.EventArgs e)
            {
                if (summenRow == null)
                    this.CreateSumme();

                // Redistribution runs only while the completion field is editable.
                if (!Auftrag.textboxErledigungsgrad.ReadOnly)
                {
                    this.modifyDependendCells();
                }
                // sicherstellen, dass eine Summenzeile vorhanden ist!
                if (summenRow == null)
                    this.CreateSumme();
            }

            /// <summary>
            /// A row with booked hours is never deleted: its planned hours become 0, the other rows
            /// are adjusted, the sum is rebuilt and the deletion is cancelled. Rows without booked
            /// hours are deleted normally.
            /// </summary>
            private void DataGrid_DeletingRow(object sender, VELVORA.Core.Forms.Controls.RowEventArg args)
            {
                if (getDouble(args.Row["Auftragstunden"]) > 0.0)
                {
                    if (summenRow == null)
                        this.CreateSumme();
                    // Events are off so setting the hours to 0 does not drop the sum row that
                    // modifyDependendCells reads next.
                    removeRowEvents();
                    args.Row["Planstunden"] = 0;
                    addRowEvents();
                    if (!Auftrag.textboxErledigungsgrad.ReadOnly)
                    {
                        this.modifyDependendCells();
                    }
                    CreateSumme();
                    args.Cancel = true;
                }
            }

            /// <summary>
            /// Before an empty rate cell of a real group row is edited, it is filled from the rate
            /// table for the order's rate set and flag, and the amounts are recomputed.
            /// </summary>
            private void csStundensatz_BeforeEdit(VELVORA.Core.Forms.Components.CustomDataGridColumnStyle sender, VELVORA.Core.Forms.Components.DataGridBeforeEditEventArgs e)
            {
                VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs a = e as VELVORA.Core.Forms.Components.DataGridColumnStyleEventArgs;
                System.Data.DataRow row = (a.Row as System.Data.DataRowView).Row;
                if (row["Stundensatz"] is System.DBNull)
                {
                    if (row["#Mitarbeitergruppe"] is int)
                    {
                        if ((int)row["#Mitarbeitergruppe"] > -1)
                        {
                            int stundenSatzId = (int)Auftrag.DataSet.Tables[0].Rows[0]["#stundensatz"];
                            row["Stundensatz"] = GetStundensatzFor((int)row["#Mitarbeitergruppe"], stundenSatzId, (bool)row["Aussen"]);
                            rowCalc(row);
                        }
                    }
                }
            }

            /// <summary>
            /// After a deletion the remaining rows are rebalanced when the completion field is
            /// editable, and the sum row is rebuilt.
            /// </summary>
            private void GBSchätzungListe_RowDeleted(object sender, System.Data.DataRowChangeEventArgs e)
            {
                if (!Auftrag.textboxErledigungsgrad.ReadOnly)
                {
                    this.modifyDependendCells();
                }
                CreateSumme();
            }

            /// <summary>
            /// Raises SummeCreated when it has subscribers.
            /// </summary>
            protected void OnSummeCreated()
            {
                if (SummeCreated != null)
                    SummeCreated(this, System.EventArgs.Empty);
            }
        }
        public partial class GBVorgangListe :
            GBXXXListe
        {
            private string objektID;
            System.Windows.Input.ICommand VorgangBearbeitenCommand;
            System.Windows.Input.ICommand RechnungAnzeigenCommand;
            System.Windows.Input.ICommand RechnungStornierenCommand;
            System.Windows.Input.ICommand KontoauszügeCommand;
            GBComboBox vorgangsArtSpalteComboBox;
            VELVORA.GEObüro.Vorgangs.VorgangsManager vorgangsManager;
            System.Windows.Input.ICommand AnsatzAnzeigenCommand;
            System.Windows.Input.ICommand StartVorgangCommand;
            System.Windows.Input.ICommand VorOrtTerminCommand;
            private System.Windows.Input.ICommand ERechnungBearbeitenCommand;
            private System.Windows.Input.ICommand RechnungsdatenImportCommand;

            public string Filter { get; set; }

            /// <summary>
            /// Passes settings through to the base class; when a filter set is loaded, any filter
            /// column whose Wert is "Datum" is changed to "EditDatum". Without a filter set nothing
            /// is changed.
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
                        foreach (VELVORA.GEObüro.Windows.Forms.FormFilter.Spalte filter in FSet.Spalten)
                        {
                            if (filter.Wert == "Datum")
                                filter.Wert = "EditDatum";
                        }
                    }
                }
            }

        }
    }
}
