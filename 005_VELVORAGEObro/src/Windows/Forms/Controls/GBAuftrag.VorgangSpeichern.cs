/*
 * Saves the edited Vorgang rows of the GBVorgangListe grid back to the database. CheckAll runs the
 * checks and turns some failed cases into row errors. SaveChanges first merges newly entered dated
 * rows into matching planned ones. It then walks the first table of ds: Added rows go through
 * AddVorgang, Modified rows through ModifyVorgang, and both then through UpdateGBVorgang; Deleted
 * rows go through DeleteVorgang and its cleanup. Document ids of deleted Vorgänge are gathered in
 * the loop and deleted after base.SaveChanges, only if no GBVorgang row still references them.
 */
using DevExpress.Utils;
using DevExpress.Utils.Win;
using DevExpress.XtraBars;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraWizard;
using VELVORA;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEOgraf;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.LagerortHistorie;
using VELVORA.GEObüro.Auftrag.Nebenkosten;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Tagebuch;
using VELVORA.GEObüro.Tagebuch.Behaviors;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.IO;
using VELVORA.Terminkalender;
using VELVORA.Trafo;
using Microsoft.Win32;
using s2industries.ZUGFeRD;
using SqlKata;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
        public partial class GBVorgangListe : GBXXXListe
        {
            /// <summary>
            /// When the base checks fail, two cases are handled here. A deleted dated row with
            /// original Vorgangsart 2 to 5 is restored with RejectChanges and gets a row error. An
            /// added row with neither #Auftrag nor #Adresse also gets a row error. Either case sets
            /// the result to true and shows one error message.
            /// </summary>
            public override bool CheckAll()
            {
                bool result = base.CheckAll();
                //if we couldn't save the row
                //removing delete action on Vorgang with Rechnung Aktion
                if (!result)
                {
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            if (row.RowState == DataRowState.Deleted)
                            {
                                // Original versions are read because a deleted row has no current
                                // version.
                                if (row["Datum", DataRowVersion.Original] is DateTime
                                    && ((int)row["#Vorgangsart", DataRowVersion.Original]) >= 2 && (int)row["#Vorgangsart", DataRowVersion.Original] <= 5)
                                {//abgeschlossene Rechnungsvorgänge dürfen nicht gelöscht werden
                                    row.RowError = ml.ml_string(2169, "Rechnungsvorgänge dürfen nicht gelöscht werden !");
                                    row.RejectChanges();
                                    result = true;
                                }
                            }
                        }

                        foreach (DataRow row in ds.Tables[0].Select("", "", DataViewRowState.Added))
                        {
                            if (row["#Auftrag"] is DBNull && row["#Adresse"] is DBNull)
                            {
                                row.RowError = "Vorgänge müssen einem Auftrag oder einer Adresse zugeordnet sein.";
                                result = true;
                            }
                        }
                    }

                    if (result)
                    {
                        ErrorMessage("Die Daten können nicht gespeichert werden. Bitte korrigieren Sie Ihre Eingaben.");
                    }
                }
                return result;
            }

            /// <summary>
            /// Builds a new Vorgang from an Added row. Datum is used if set; without Datum and
            /// without Geplant, EditDatum is used, so a row with only Geplant stays planned and
            /// undated. Frist and Ende fall back to Vorgang.DateTimeNotSet, and a missing editor
            /// becomes GBForm.UserID.
            /// </summary>
            private void AddVorgang(DataRow row)
            {
                Vorgang v = new Vorgang(null);
                object? value = row["#Vorgangsart"];
                if (value is int vaId)
                {
                    v.VorgangsartId = vaId;
                }
                value = row["Datum"];
                if (value is DateTime datum)
                {
                    v.SetDatumMitZeit(datum);
                }
                else if (!(row["Geplant"] is DateTime))
                {
                    value = row["EditDatum"];
                    if (value is DateTime edit)
                    {
                        v.SetDatumMitZeit(edit);
                    }
                }
                value = row["Frist"];
                v.Frist = value is DateTime frist ? frist : Windows.Forms.Controls.Vorgang.DateTimeNotSet;
                value = row["Ende"];
                v.Ende = value is DateTime ende ? ende : Windows.Forms.Controls.Vorgang.DateTimeNotSet;

                value = row["Geplant"];
                if (value is DateTime geplant)
                {
                    v.Geplant = geplant;
                }
                
                v.Bemerkung = row["Bemerkung"] as string;

                value = row["#Dokument"];
                if (value is int dokumentId)
                {
                    v.DokumentId = dokumentId;
                }
                value = row["#Auftrag"];
                if (value is int auftragId)
                {
                    v.AuftragId = auftragId;
                }
                value = row["#Adresse"];
                if (value is int adresseId)
                {
                    v.AdresseId = adresseId;
                }

                value = row["#Benutzer#Bearbeiter"];
                v.BenutzerId = value is int benutzerId ? benutzerId : GBForm.UserID;

                // Save returns the new database ID; it is copied into the row only when no row in
                // the table carries that ID yet.
                int activeRowID = v.Save(row, GetCaption());
                if (ds.Tables[0].Select("ID = " + activeRowID.ToString()).Length == 0)
                {
                    //wichtig, damit UpdateGBVorgang-Aufruf nach AddVorgang in SaveChanges funktioniert
                    row["ID"] = activeRowID;
                }
            }

            /// <summary>
            /// A row counts as planned when its original Datum is empty; connected appointments are
            /// removed in every case. A planned row is deleted from gbvorgang here, and
            /// AcceptChanges detaches it, which SaveChanges detects. A dated row of Vorgangsart 6
            /// to 9 with a parent loses its type 4 bookings, a dated Angebot loses its gbangebot
            /// rows, and every dated row loses its Vorgangsart 10004 children.
            /// </summary>
            private void DeleteVorgang(DataRow row)
            {
                int vorgangsId = (int)row["ID", DataRowVersion.Original];
                bool isPlanned = row["Datum", DataRowVersion.Original] is DBNull; //nur geplante Vorgänge (z.B. Termine) dürfen gelöscht werden

                //Terminverknüpfung
                Windows.Forms.Controls.Vorgang.DeleteConnectedAppointments(vorgangsId, null);

                // For Vorgangsart 6 to 9 with a parent process, the booking of type 4 on the
                // parent's invoice is removed for the whole day of the original Datum. This branch
                // casts Datum to DateTime, so it takes only rows that carry a date.
                if ((int)row["#Vorgangsart", DataRowVersion.Original] >= 6 && (int)row["#Vorgangsart", DataRowVersion.Original] <= 9 &&
                    row["#Vorgang#übergeordnet", DataRowVersion.Original] is int && !isPlanned)
                {//automatischen Eintrag in Buchungsliste löschen
                    // yyyyMMdd with the invariant culture makes a Datum at 14:30 match bookings
                    // from that day's midnight up to, not including, the next midnight.
                    string datumStirng = ((DateTime)row["Datum", DataRowVersion.Original]).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    string cmb2 = string.Format(
@"
delete gbbuchung
where datum>='{0}' and datum<dateadd(dd,1,'{1}') and #buchungsart=4
	and #rechnung=(
		select id
		from gbrechnung
		where #vorgang={2}
	)",

                                    datumStirng,
                                    datumStirng,
                                    row["#Vorgang#übergeordnet", DataRowVersion.Original]);
                    GBDB.Instance.ExecuteNonQuery(cmb2);

                }
                else if (isPlanned)
                {//gelöschte Termine in gbvorgang löschen
                    // Errors are swallowed; if the delete throws, AcceptChanges is skipped and the
                    // row stays Deleted.
                    try
                    {
                        GBDB.Instance.ExecuteNonQuery("delete from gbvorgang where ID = " + vorgangsId.ToString());
                        row.AcceptChanges();
                    }
                    catch { }
                }
                else if ((int)row["#Vorgangsart", DataRowVersion.Original] == (int)Contracts.Vorgangsart.Angebot)
                {//abgelaufene Angebote
                    string commandText = "delete gbangebot where #vorgang=" + vorgangsId.ToString();
                    GBDB.Instance.ExecuteNonQuery(commandText);
                }
                if (!isPlanned)
                {
                    DeleteXDRUVorgänge(vorgangsId);
                }
            }

            /// <summary>
            /// The order matters: GBDokumentInfo rows go first, because the subquery finds their
            /// documents through the children that the second statement removes. The last statement
            /// deletes every GBDokument in the table that no GBVorgang, GBDruckliste or
            /// GBDokumentInfo row references.
            /// </summary>
            private void DeleteXDRUVorgänge(int vorgangsId)
            {
                string deleteDokumenteInfo = string.Format(@"
DELETE GBDokumentInfo
WHERE #Dokument IN (
	SELECT #Dokument
	FROM GBVorgang WITH (NOLOCK)
	where #vorgang#übergeordnet={0} AND #Vorgangsart={1}
);", vorgangsId, 10004);

                string deleteKChilds = string.Format(
@"
delete GBVorgang
where #vorgang#übergeordnet={0} AND #Vorgangsart={1};
",
                                    vorgangsId, 10004);

                string deleteDokumente =
@"
DELETE GBDokument
FROM GBDokument
left join GBVorgang ON GBVorgang.#Dokument = GBDokument.ID
left JOIN GBDruckliste ON GBDruckliste.#Dokument = GBDokument.ID
left JOIN GBDokumentInfo ON GBDokumentInfo.#Dokument = GBDokument.ID
WHERE GBVorgang.ID is NULL AND GBDruckliste.ID IS NULL AND GBDokumentInfo.ID IS NULL;
";
                GBDB.Instance.ExecuteNonQuery(deleteDokumenteInfo);
                GBDB.Instance.ExecuteNonQuery(deleteKChilds);
                GBDB.Instance.ExecuteNonQuery(deleteDokumente);
            }

            /// <summary>
            /// The edit is taken only when the stored AuftragId equals the row's #Auftrag or the
            /// Vorgang has no parent; otherwise RejectChanges restores the original values. Missing
            /// #Auftrag or #Adresse become 0, and a missing editor becomes -1.
            /// </summary>
            private void ModifyVorgang(DataRow row)
            {
                Vorgang v = new Vorgang((int)row["ID"], null);
                //Nur der Vorgang darf geändert werden oder dessen Auftragsinformationen 
                if (v.AuftragId.Equals(row["#Auftrag"]) || v.VorgangÜbergeordnet == 0)
                {
                    v.VorgangsartId = (int)row["#Vorgangsart"];

                    object? value = row["#Auftrag"];
                    int auftragId;
                    if (value is int)
                    {
                        auftragId = (int)value;
                    }
                    else
                    {
                        auftragId = 0;
                    }
                    v.AuftragId = auftragId;
                    value = row["#Adresse"];
                    int adresseId;
                    if (value is int)
                    {
                        adresseId = (int)value;
                    }
                    else
                    {
                        adresseId = 0;
                    }
                    v.AdresseId = adresseId;
                    
                    value = row["Datum"];
                    if (value is DateTime datum)
                    {
                        v.SetDatumMitZeit(datum);
                    }
                    else
                    {
                        // Without Datum the row is treated as planned, so geplant must hold a
                        // DateTime here or the cast throws.
                        v.Geplant = (DateTime)row["geplant"];
                    }

                    value = row["Frist"];
                    v.Frist = value is DateTime frist ? frist : Windows.Forms.Controls.Vorgang.DateTimeNotSet;
                    value = row["Ende"];
                    v.Ende = value is DateTime ende ? ende : Windows.Forms.Controls.Vorgang.DateTimeNotSet;

                    v.Bemerkung = row["Bemerkung"] as string;

                    value = row["#Dokument"];
                    if (value is int dokumentId)
                    {
                        v.DokumentId = dokumentId;
                    }
                    value = row["#Benutzer#Bearbeiter"];
                    v.BenutzerId = value is int benutzerId ? benutzerId : -1;
                    v.Save(row, GetCaption());
                }
                else
                {
                    row.RejectChanges();
                }
            }

            /// <summary>
            /// Writes the columns after #Vorgang#übergeordnet, up to but not including _DatumNull
            /// or else the last column. Only writable columns whose lower-case name is in
            /// spaltenNamenLower are written. A Modified row sends only changed values; any other
            /// state sends all. Example: with #Vorgang#übergeordnet at index 7 and _DatumNull at
            /// 10, columns 8 and 9 are checked. If only column 9, Text, changed in row 42, the
            /// command is update GBVorgang set Text=? where ID=42.
            /// </summary>
            private void UpdateGBVorgang(DataRow row)
            {
                // If #Vorgang#übergeordnet is absent, IndexOf gives -1 and the scan starts at
                // column 0.
                int offset = row.Table.Columns.IndexOf("#Vorgang#übergeordnet") + 1;
                int lengthWithoutMetadata = row.Table.Columns.IndexOf("_DatumNull");
                if (lengthWithoutMetadata < 0)
                {
                    lengthWithoutMetadata = row.Table.Columns.Count;
                }

                string setPart = string.Empty;
                List<OleDbParameter> parameter = new List<OleDbParameter>();
                for (int i = offset; i < lengthWithoutMetadata; i++)
                {
                    DataColumn column = row.Table.Columns[i];
                    string columnName = column.ColumnName;
                    if (!column.ReadOnly && spaltenNamenLower.Contains(columnName.ToLower()))
                    {
                        if (row.RowState != DataRowState.Modified || !row[column, DataRowVersion.Current].Equals(row[column, DataRowVersion.Original]))
                        {
                            if (setPart.Length > 0)
                            {
                                setPart += ", ";
                            }
                            setPart += columnName + "=?";
                            // OleDb parameters are positional, so this list must follow the order
                            // of the ? marks in setPart.
                            parameter.Add(GBDB.Instance.CreateParameter(row[row.Table.Columns[i]]));
                        }
                    }
                }

                if (setPart.Length > 0)
                {
                    OleDbCommand c = GBDB.Instance.CreateCommand(string.Format("update GBVorgang set {0} where ID={1}", setPart, row["ID"]));
                    c.Parameters.AddRange(parameter.ToArray());
                    // Any count other than one, such as 0 when the ID no longer exists, is
                    // reported as DBConcurrencyException.
                    if (c.ExecuteNonQuery() != 1)
                    {
                        throw new DBConcurrencyException();
                    }
                }
            }

            /// <summary>
            /// Example: Vorgangsart 3 with #Auftrag 17 and no #Adresse gives Datum is null and
            /// [#Vorgangsart] = 3 and [#Auftrag] = 17.
            /// </summary>
            private string GetGeplanteVorgängeConditionFor(DataRow row)
            {
                string filterMask = string.Format("Datum is null and [#Vorgangsart] = {0}", row["#Vorgangsart"]);
                object? value = row["#Auftrag"];
                if (value is int auftrag)
                {
                    filterMask += string.Format(" and [#Auftrag] = {0}", auftrag);
                }
                value = row["#Adresse"];
                if (value is int adresse)
                {
                    filterMask += string.Format(" and [#Adresse] = {0}", adresse);
                }
                return filterMask;
            }

            /// <summary>
            /// An added row that has Datum but no geplant value completes the first matching
            /// planned row in geplant order instead of being inserted. That planned row gets Datum
            /// set to now, and the added row is deleted, which detaches it. Select returns arrays,
            /// so changing the table inside the loop does not disturb the iteration.
            /// </summary>
            private void RemoveEqualAddedRows()
            {
                foreach (var row in ds.Tables[0].Select("Datum is not null and geplant is null", null, DataViewRowState.Added))
                {
                    string filter = GetGeplanteVorgängeConditionFor(row);
                    var geplanteVorgaenge = ds.Tables[0].Select(filter, "geplant");
                    if (geplanteVorgaenge.Length > 0)
                    {
                        geplanteVorgaenge[0]["Datum"] = DateTime.Now;
                        row.Delete();
                    }
                }
            }

            public override void SaveChanges()
            {
                List<int> gelöschteVorgänge = new List<int>();
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    RemoveEqualAddedRows();

                    // An index loop is used because DeleteVorgang can detach a row and shorten
                    // Rows. With 5 rows, if index 2 is detached the former index 3 moves to 2, and
                    // i-- makes the loop visit 2 again.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow row = ds.Tables[0].Rows[i];
                        if (row.RowState == DataRowState.Added)
                        {
                            AddVorgang(row);
                        }
                        else
                        {
                            if (row.RowState == DataRowState.Deleted)
                            {
                                // The ID is read first because a detached row has no original
                                // version left.
                                int vorgangId = (int)row["ID", DataRowVersion.Original];
                                DeleteVorgang(row);
                                if (row.RowState == DataRowState.Detached)
                                {
                                    i--;
                                }

                                // This runs after DeleteVorgang, so for a planned Vorgang the
                                // GBVorgang row is already gone and no id is found.
                                int? dokumentId = GetDokumentId(vorgangId);
                                if (dokumentId.HasValue)
                                {
                                    gelöschteVorgänge.Add(dokumentId.Value);
                                }

                                continue;
                            }
                            else if (row.RowState == DataRowState.Modified)
                            {
                                ModifyVorgang(row);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        // Only Added and Modified rows reach this point. A row reverted by
                        // ModifyVorgang is no longer Modified, so all of its eligible columns are
                        // written.
                        UpdateGBVorgang(row);
                        row.AcceptChanges();
                    }
                }
                base.SaveChanges();

                // Distinct stops a document shared by several deleted Vorgänge from being deleted
                // twice, and documents still referenced after base.SaveChanges are kept.
                foreach (int vorgangId in gelöschteVorgänge.Distinct().Where(d => !HasDokumentVorgang(d)))
                {
                    DokumentenManagement.Instance.Delete(vorgangId);
                }
            }

            private bool HasDokumentVorgang(int dokumentId)
            {
                string command = string.Format("select ID from gbvorgang where #dokument = {0}", dokumentId);

                return GBDB.Instance.ExecuteScalar<int?>(command).HasValue;
            }

            /// <summary>
            /// The LEFT JOIN with IS NULL drops documents that are on a GBDruckliste entry.
            /// </summary>
            private static int? GetDokumentId(int vorgangsId)
            {
                string querry = string.Format(
@"
SELECT TOP 1 GBVorgang.#Dokument
FROM GBVorgang
LEFT JOIN GBDruckliste on GBDruckliste.#Dokument=GBVorgang.#Dokument
WHERE GBVorgang.ID={0} AND GBDruckliste.ID IS NULL;", vorgangsId);

                return GBDB.Instance.ExecuteScalar<int?>(querry);
            }

            /// <summary>
            /// Double-clicking an empty Ende picker fills in the current date and time; an existing
            /// value is kept.
            /// </summary>
            private void Ende_DoubleClick(object sender, EventArgs e)
            {
                GBDateTimePicker ende = sender as GBDateTimePicker;
                if (!(ende.Value is DateTime))
                {
                    ende.Value = DateTime.Now;
                }
            }
        }
    }
}
