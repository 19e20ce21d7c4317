/*
 * Provides a base user control that loads one database table through an OleDb data adapter into a
 * DataSet, binds its first table to the hosting form and writes edits back, fetching new identity
 * values itself during inserts. SetSelect builds or takes the select, refills the shared adapter
 * and DataSet and sets the binding manager that HasChanges, Speichern, RejectChanges and the
 * read-only switch then work on, so nothing is saved until SetSelect has loaded data. The nested
 * DelObjekt, MergeObjekt and Relation classes follow the foreign keys that point at an element's
 * table, decide from row counts whether dependent rows block the action, and delete, null or
 * repoint those rows inside a transaction opened by the caller or by executeMerge. The control
 * also runs the delete, merge, new, refresh, print and error-message flows of its hosting detail
 * form.
 */
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Drucken;
using VELVORA.GEObüro.IO;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.NLog;
using VELVORA.Core.Data.Extensions;
using NLog;
using DevExpress.XtraBars.Docking;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBControl : XtraUserControl, VELVORA.Core.Contracts.Settings.ISettings, VELVORA.Core.Contracts.Provider.IReadOnlyProvider, IGBObjekt
    {
        /// <summary>
        /// Process-wide switch for every instance: when false, ShowErrorMessage throws an Exception
        /// carrying the message instead of showing a dialog, so callers such as DelObjekt.Delete
        /// then fail instead of returning.
        /// </summary>
        public static bool ShowErrorMessages = true;

        /// <summary>
        /// Shared base for deleting and merging one row of table "GB" + ElementTyp: the constructor
        /// first checks the GBSchreibschutz table and, only when the row is not listed there, loads
        /// one Relation per foreign key that references the table.
        /// </summary>
        public class DelMerge
        {
            /// <summary>
            /// Table name without its "GB" prefix, e.g. "Adresse" addresses the table GBAdresse in
            /// every statement built below.
            /// </summary>
            public readonly string ElementTyp;
            public readonly int ElementID;

            /// <summary>
            /// Starts as the result of the GBSchreibschutz check; DelObjekt later also clears it
            /// when any relation blocks deletion.
            /// </summary>
            protected bool _deletable = false;
            /// <summary>
            /// Stays null when the element is write-protected, because relations are only loaded
            /// for deletable elements.
            /// </summary>
            protected ArrayList _foreignRelations = null;
            /// <summary>
            /// Collects the SQL statements run by Delete, in execution order, including those of
            /// relations and dependent objects.
            /// </summary>
            protected readonly ArrayList _protokoll = new ArrayList(0);
            protected readonly IDbConnector dbConnector;

            public DelMerge(string elemTyp, int elemID, IDbConnector dbConnector)
            {
                ElementTyp = elemTyp;
                ElementID = elemID;
                this.dbConnector = dbConnector;
                // The protection check runs before the relations are built, so a protected element
                // never triggers the recursive relation queries.
                _deletable = this.isObjektDeletable();
                if (_deletable) _foreignRelations = this.getForeignRelations();
            }

            public ArrayList ForeignRelations { get => _foreignRelations; }
            public ArrayList Protokoll { get => _protokoll; }
            public bool Deletable { get => _deletable; }

            /// <summary>
            /// Runs sp_fkeys for the element's table, which returns one row per foreign key column
            /// in another table that references it. Each Relation constructor queries the database
            /// again and can create DelObjekt instances for dependent rows, so building this list
            /// walks the whole dependency tree.
            /// </summary>
            protected ArrayList getForeignRelations()
            {
                ArrayList arr = new ArrayList();
                DataSet dsFortab = new DataSet();

                using (OleDbDataAdapter daFortab = dbConnector.CreateDataAdapter("EXEC sp_fkeys @pktable_name = N'GB" + ElementTyp + "'"))
                {
                    daFortab.Fill(dsFortab);
                }
                foreach (DataRow row in dsFortab.Tables[0].Rows)
                {
                    // Rows of GBAdresseWortIndex get no Relation, so they take no part in
                    // deletability checks, deleting or merging.
                    if (row["FKTABLE_Name"].Equals("GBAdresseWortIndex"))
                        continue;
                    Relation r = new Relation(this, row["FKTABLE_Name"].ToString(), row["FKCOLUMN_Name"].ToString(), this.ElementID, dbConnector);
                    arr.Add(r);
                }

                return arr;
            }

            /// <summary>
            /// True when GBSchreibschutz has no row for this table and ID, e.g. Tabelle 'GBAdresse'
            /// with Zeile 17 counted as 0 means the address can be changed.
            /// </summary>
            protected bool isObjektDeletable()
            {
                string cmdText = "SELECT COUNT(Tabelle) FROM GBSchreibschutz WHERE Tabelle = 'GB" + ElementTyp + "' and Zeile = " + ElementID.ToString();
                return dbConnector.ExecuteScalar<int>(cmdText) == 0;
            }

            /// <summary>
            /// Handles the referencing rows of every relation first and deletes the element's own
            /// row last, so no foreign key still points at it when it goes. Relation statements
            /// enter Protokoll before the final delete.
            /// </summary>
            public void Delete()
            {
                foreach (Relation rel in ForeignRelations)
                {
                    rel.Delete();
                    Protokoll.AddRange(rel.Protokoll);
                }
                deleteMe();
            }

            /// <summary>
            /// Also drops the element from the shared History, so that list keeps no entry for a
            /// row that no longer exists.
            /// </summary>
            protected void deleteMe()
            {
                string del = String.Format("Delete from GB{0} where ID = {1}", ElementTyp, ElementID);
                Protokoll.Add(del);
                dbConnector.ExecuteNonQuery(del);
                GEObüroMain.History.Remove(ElementTyp, ElementID);
            }


        }

        /// <summary>
        /// Adds a combined verdict to DelMerge: Schreibgeschützt reports the write protection
        /// alone, while Deletable becomes false as soon as any relation refuses deletion.
        /// </summary>
        public class DelObjekt : DelMerge
        {
            public readonly bool Schreibgeschützt;

            public DelObjekt(string elemTyp, int elemID, IDbConnector dbConnector) : base(elemTyp, elemID, dbConnector)
            {
                // Must be read before the loop below changes _deletable, otherwise a blocked
                // relation would be reported as write protection.
                Schreibgeschützt = !_deletable;
                if (_foreignRelations != null)
                    foreach (Relation rel in _foreignRelations)
                        if (!rel.Deletable) _deletable = false;
            }

            /// <summary>
            /// Writes the delete log entry after an optional commit. A given deleteMessage is
            /// written as it is and ends the method; otherwise the element id (or a placeholder
            /// when no element is given) is logged with a type name, where the class name of c
            /// replaces the element type whenever c is given.
            /// </summary>
            public static void LogDelete(Control c, bool commit, string deleteMessage, SelectEventArgs deletableElement, string elementName, IDbConnector dbConnector)
            {
                if (commit)
                    dbConnector.CommitTransaction();
                if (deleteMessage != null)
                {
                    LogControllerFactory.Controller.Write(deleteMessage);
                    return;
                }
                var id = deletableElement != null ? deletableElement.ElementId : ml.ml_string(4720, "(kein Objekt)");
                var typeName = deletableElement != null ? deletableElement.ElementTyp : null;
                if (c != null)
                    typeName = GetTypeName(c);
                LogControllerFactory.Controller.WriteDeleteMessage(typeName, id, elementName);
            }

            private static string GetTypeName(Control c)
            {
                return c.GetType().Name;
            }

            /// <summary>
            /// Returns true only when the element was deleted and, for a super user, the listed
            /// statements were confirmed. A protected element shows an error, a blocked one opens
            /// FormDelete with the blocking relations, and neither deletes anything.
            /// </summary>
            public static bool Delete(string elementTyp, int elementID, IDbConnector dbConnector)
            {
                bool beenden = false;
                DelObjekt doj = new DelObjekt(elementTyp, elementID, dbConnector);

                if (doj.Schreibgeschützt)
                {
                    ShowErrorMessage(null, ml.ml_string(2247, "Dieses Objekt ist schreibgeschützt!"), elementTyp);
                    beenden = true;
                }
                if (!beenden && !doj.Deletable)
                {
                    FormDelete f = new FormDelete(doj);
                    f.ShowDialog();
                    beenden = true;
                }
                if (!beenden)
                {
                    // The statements have already run when a super user is asked below; declining
                    // only makes the method return false, and DeleteCurrentElement then rolls back
                    // its transaction.
                    doj.Delete();
                    if (GEObüroMain.IsSuperUser)
                    {
                        string s = String.Empty;
                        // Joins the recorded statements one per line for the confirmation text.
                        foreach (object o in doj.Protokoll)
                            s += o.ToString() + "\n";
                        if (!ConfirmMessage(s, elementTyp))
                            beenden = true;
                    }
                }
                return !beenden;
            }

            private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Merges the element ElementID into another element of the same type: every referencing
        /// column is repointed from the disappearing ID to the staying ID, some tables get extra
        /// cleanup first, and the element's own row is deleted at the end. newName becomes the
        /// nummer of order sections moved to another main order.
        /// </summary>
        public class MergeObjekt : DelMerge
        {
            private const string notizenColumnName = "Notizen";
            private readonly string newName = null;

            public MergeObjekt(string elemTyp, int elemID, string newName, IDbConnector dbConnector) :
                base(elemTyp, elemID, dbConnector)
            {
                this.newName = newName;
            }

            /// <summary>
            /// Sets rel.Merged from the bulk update; the hauptauftrag column is renumbered row by
            /// row instead. Any exception only leaves Merged false, so executeMerge can try
            /// mergeSingleStep for that relation.
            /// </summary>
            public void mergeRelation(Relation rel, int stayID, int awayID)
            {
                try
                {
                    rel.Merged =
                        IsHauptauftragsSpaltenName(rel.ForeignColName)
                        ? ReplaceHauptauftrag(stayID, awayID)
                        : UpdateForeignSpalten(rel, stayID, awayID);
                }
                catch
                {
                    rel.Merged = false;
                }
            }

            /// <summary>
            /// Builds an extra SET part for GBRechnungsdaten that renumbers Ansatznr of the moved
            /// rows behind the highest Ansatznr of the staying order. The doubled braces survive
            /// the interpolation as {0} and {1} for the later string.Format; e.g. staying order has
            /// maximum 5 and the moved rows have Ansatznr 1 and 3, they become 6 and 7 because
            /// rank() is added to that maximum.
            /// </summary>
            private string GetAnsatznrSql()
            {
                return $@", Ansatznr = (
						select a.newAnsatzNr
						from (

							select 
								rank() over (order by GBRechnungsdaten.Ansatznr) + (
									select MAX(Ansatznr)
									from GBRechnungsdaten
									where #Auftrag={{1}}
								) as newAnsatzNr 
								,id
							from GBRechnungsdaten
							where #Auftrag={{0}}

						) A where a.ID = GBRechnungsdaten.ID)";
            }

            /// <summary>
            /// Repoints all rows of the relation with one UPDATE, e.g. "update GBVorgang set
            /// #Adresse=12 where #Adresse=34" for staying 12 and disappearing 34. Format places:
            /// {0} table, {1} column, {2} disappearing ID, {3} staying ID, {4} the optional
            /// Ansatznr part.
            /// </summary>
            private bool UpdateForeignSpalten(Relation rel, int stayID, int awayID)
            {
                // The deletions run before the repointing so that the rows they remove never end
                // up on the staying element.
                DeleteVorgängeAngelegtUndFertig(rel, awayID);
                DeleteDoppelteAdressKommunikationsdaten(rel, stayID, awayID);

                // string.Format fills {0} with awayID and {1} with stayID, so the maximum is taken
                // from the staying order and the ranking from the moved rows.
                string ansatznrSql = IsRechnungsdatenTableName(rel.ForeignTabName)
                    ? string.Format(GetAnsatznrSql(), awayID, stayID)
                    : string.Empty;
                string upd = string.Format("update {0} set {1}={3}{4} where {1}={2}", rel.ForeignTabName, rel.ForeignColName, awayID, stayID, ansatznrSql);
                LogWriter.Trace(Logger, this, upd, null, nameof(UpdateForeignSpalten));
                dbConnector.ExecuteNonQuery(upd);
                return true;
            }

            /// <summary>
            /// Moves the sections of the disappearing main order under the staying one and numbers
            /// them on, e.g. staying maximum abschnitt 3 and moved sections 1 and 2 become 4 and 5,
            /// each with nummer set to newName. Rows without abschnitt are only repointed. Returns
            /// true once Update has accepted every changed row.
            /// </summary>
            private bool ReplaceHauptauftrag(int stayID, int awayID)
            {
                DataSet ds = new DataSet();
                string veraenderbareAbschnitte = @"
	select id, abschnitt,nummer,#Auftrag#Hauptauftrag
	from gbauftrag
	where #Auftrag#Hauptauftrag={0}
	order by abschnitt";

                veraenderbareAbschnitte = string.Format(veraenderbareAbschnitte, awayID);

                // A CommandBuilder is attached to the adapter so that da.Update below has update
                // statements for the edited rows.
                using (OleDbDataAdapter da = dbConnector.CreateDataAdapter(veraenderbareAbschnitte, (OleDbDataAdapter d) => new CommandBuilder(d, true, false)))
                {
                    da.Fill(ds);

                    var abschnittSelect = $@"
	select max(abschnitt)
	from GBAuftrag
	where #Auftrag#Hauptauftrag={stayID}";
                    // A null maximum, when the staying order has no sections yet, becomes 0, so
                    // numbering starts at 1.
                    int i = dbConnector.ExecuteScalar<int?>(abschnittSelect).GetValueOrDefault();

                    // Rows come in abschnitt order from the select, so the new numbers keep the
                    // old order of the sections.
                    foreach (DataRow r in ds.Tables[0].Rows)
                    {
                        if (!r.IsNull("abschnitt"))
                        {
                            r["abschnitt"] = ++i;
                            r["nummer"] = newName;
                        }
                        r["#Auftrag#Hauptauftrag"] = stayID;
                    }
                    da.Update(ds);
                }
                return !ds.HasChanges();
            }

            private bool IsHauptauftragsSpaltenName(string foreignColName)
            {
                return string.Compare(foreignColName, "#auftrag#hauptauftrag", true) == 0;
            }

            /// <summary>
            /// Only for GBAdresseKommunikation: deletes rows of the disappearing address whose Wert
            /// also exists on the staying address, or whose Wert is null or empty, before they are
            /// repointed. The join needs at least one row of the staying address, so with none
            /// nothing is deleted.
            /// </summary>
            private void DeleteDoppelteAdressKommunikationsdaten(Relation rel, int stayID, int awayID)
            {
                if (IsAdresseKommunikationsTableName(rel.ForeignTabName))
                {
                    string del = string.Format("delete a from {0} a, {0} b where a.{1}={2} and b.{1}={3} and (a.Wert=b.Wert or a.Wert is null or a.Wert='')", rel.ForeignTabName, rel.ForeignColName, awayID, stayID);
                    dbConnector.ExecuteNonQuery(del);
                }
            }

            /// <summary>
            /// Only for GBVorgang rows linked via #Auftrag: deletes the disappearing order's rows
            /// with #Vorgangsart 1 or 10 before the remaining rows are moved.
            /// </summary>
            private void DeleteVorgängeAngelegtUndFertig(Relation rel, int awayID)
            {
                if (IsVorgangTableName(rel.ForeignTabName) && IsAuftragForeignColumnName(rel.ForeignColName))
                {
                    string del = string.Format("delete GBVorgang where #Vorgangsart in (1,10) and #Auftrag={0}", awayID);
                    dbConnector.ExecuteNonQuery(del);
                }
            }

            private bool IsAuftragForeignColumnName(string name)
            {
                return name == "#Auftrag";
            }

            private bool IsVorgangTableName(string name)
            {
                return name == "GBVorgang";
            }

            private bool IsAdresseKommunikationsTableName(string name)
            {
                return name == "GBAdresseKommunikation";
            }

            private bool IsRechnungsdatenTableName(string foreignTabName)
            {
                return foreignTabName == "GBRechnungsdaten";
            }

            /// <summary>
            /// Fallback when the bulk update failed: loads the referencing rows and repoints them
            /// one at a time. A row whose update fails is deleted instead, so rows that cannot be
            /// moved are lost rather than stopping the merge.
            /// </summary>
            public void mergeSingleStep(Relation rel, int stayID, int awayID)
            {
                var sql = "select * from " + rel.ForeignTabName + " where " + rel.ForeignColName
                          + " = " + awayID.ToString();
                DataSet ds = new DataSet();
                using (var da = dbConnector.CreateDataAdapter(sql,
                    (OleDbDataAdapter d) => new CommandBuilder(d, true, false)))
                {
                    da.Fill(ds);

                    // Einzelverarbeitung wegen Fehlersuche
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        DataRow r = ds.Tables[0].Rows[i];
                        try
                        {
                            r[rel.ForeignColName] = stayID;
                            // Each call writes the whole DataSet, but only this row is pending at
                            // that point because earlier rows were accepted by their own Update.
                            da.Update(ds);
                        }
                        catch
                        //Satz schon vorhanden -> löschen
                        {
                            r.Delete();
                            da.Update(ds);
                            // After the successful delete the row leaves Rows, the next row moves
                            // into index i, and stepping back makes the loop's i++ visit it.
                            i--;
                        }
                    }

                }
            }

            /// <summary>
            /// Convenience overload that asks for confirmation and reports through the standard
            /// message box.
            /// </summary>
            public bool executeMerge(int newID)
            {
                return executeMerge(newID, true);
            }

            /// <summary>
            /// Overload with standard message boxes; mitAbfrage false skips the confirmation
            /// question.
            /// </summary>
            public bool executeMerge(int newID, bool mitAbfrage)
            {
                return executeMerge(newID, mitAbfrage, true);
            }

            /// <summary>
            /// Returns true only when every relation was moved and the element deleted within one
            /// committed transaction. Checks run first and a later failing check overwrites the
            /// message of an earlier one, e.g. a protected element merged with itself reports only
            /// the self-merge message.
            /// </summary>
            public bool executeMerge(int newID, bool mitAbfrage, bool standardMsgBox)
            {
                string abortMessage = null;
                if (!_deletable) abortMessage = ml.ml_string(2248, "Das Element ist schreibgeschützt und kann nicht verschmolzen werden!");
                if (ElementID == newID) abortMessage = ml.ml_string(2249, "Das Element kann nicht mit sich selbst verschmolzen werden!");

                if (ElementTyp == "Auftrag")
                {
                    // Reads the distinct main orders of whichever of both orders are sections; a
                    // second row means the two sections belong to different main orders.
                    var sql = string.Format("select distinct #Auftrag#Hauptauftrag from GBAuftrag where abschnitt is not null and (ID={0} or ID={1})", ElementID, newID);
                    using (var cmd = dbConnector.CreateCommand(sql))
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read() && reader.Read()) abortMessage = ml.ml_string(2250, "Ein Abschnitt kann nur mit einem Abschnitt des gleichen Hauptauftrag verschmolzen werden!");
                    }
                }
                if (ElementTyp == "Adresse")
                {
                    // Only the disappearing address is checked; an address that a GBMitarbeiter
                    // row references cannot be merged away.
                    var sql = string.Format("SELECT ID FROM GBMitarbeiter WHERE #Adresse = {0}", ElementID);
                    using (var cmd = dbConnector.CreateCommand(sql))
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read()) abortMessage = ml.ml_string(2251, "Die zu verschmelzende Adresse ist einem Mitarbeiter zugeordnet und kann nicht verschmolzen werden!");
                    }
                }

                if (abortMessage != null)
                {
                    if (standardMsgBox)
                        CoreFactory.CreateUserCommunicator(null).Error(ml.ml_string(134, "Abbruch"), abortMessage);
                    else
                        using (var mf = new MessageForm())
                        {
                            mf.Icon = GEObüroMain.gbform.Icon;
                            mf.Text = ml.ml_string(134, "Abbruch");
                            mf.Message = abortMessage;
                            mf.ShowDialog();
                        }
                    return false;
                }

                bool res = false;
                // With mitAbfrage false the question is skipped and the merge runs directly.
                if (!mitAbfrage || CoreFactory
                    .CreateUserCommunicator(null)
                    .Question(ml.ml_string(2253, "Verschmelzen?"), ml.ml_string(4721, "Ausgewählte Datensätze wirklich verschmelzen ?" + "\nEine Verschmelzung kann nicht rückgängig gemacht werden !"), true, null)
                    )
                {
                    // Everything up to CommitTransaction runs in one transaction, and the catch
                    // below rolls all of it back on any exception.
                    dbConnector.BeginTransaction();

                    try
                    {
                        string stayName;
                        string mergeName;
                        // Both display names come from the element type's combo box loaded for a
                        // single ID, using its first item and cut to 40 characters; an empty list
                        // throws and ends in the rollback.
                        GBComboBox cb = GBComboBox.CreateComboBox(ElementTyp);
                        cb.LoadComboList(newID);
                        stayName = ((BaseComboBox.ComboItem)cb.Items[0]).Name;
                        if (stayName.Length > 40)
                            stayName = stayName.Substring(0, 40);
                        cb.LoadComboList(ElementID);
                        mergeName = ((BaseComboBox.ComboItem)cb.Items[0]).Name;
                        if (mergeName.Length > 40)
                            mergeName = mergeName.Substring(0, 40);

                        // The log entry is written before the database work, so it remains even
                        // when the transaction is later rolled back.
                        AddLogEintrag(newID, stayName, mergeName);

                        switch (ElementTyp)
                        {
                            case "Auftrag":
                                // Orders get a Vorgang on the staying order carrying the name of
                                // the disappearing one before any relation is moved.
                                GEObüroMain.GBEinstellungen.VorgangsartVerschmelzen.SetVorgang(newID, mergeName);
                                break;
                            case "Adresse":
                                // Addresses first take over Kundennummer and GebDatum where the
                                // staying address has none, then combine the notes.
                                CopyKundennummerIfEmpty(newID);
                                CopyGeburtsdatumIfEmpty(newID);
                                CopyNotiz(newID);
                                break;
                        }

                        foreach (Relation rel in ForeignRelations)
                        {
                            // Lets the UI process pending messages between relations, as the loop
                            // can run long.
                            Application.DoEvents();
                            mergeRelation(rel, newID, ElementID);
                            if (!rel.Merged)
                            {
                                // A failed bulk update for Firma aborts the whole merge with an
                                // exception, which the catch turns into a rollback; other types
                                // fall back to the row-by-row merge.
                                if (ElementTyp == "Firma")
                                {
                                    throw new Exception("Die Firmen können nicht verschmolzen werden, da es zu doppelten Rechnungsnummern kommen würde.\r\nBitte kontaktieren Sie den Support und nennen Sie den Hinweis BT12856.");
                                }

                                mergeSingleStep(rel, newID, ElementID);
                            }
                        }
                        // Only the own row remains to be removed here, since every referencing row
                        // now points at the staying element.
                        if (_deletable)
                            deleteMe();

                        dbConnector.CommitTransaction();
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        dbConnector.RollbackTransaction();

                        // The exception text is appended after the fixed message and shown in the
                        // box chosen by standardMsgBox.
                        string mes = ml.ml_string(4013, "Beim Verschmelzen ist ein Fehler aufgetreten! "
                                                        + "\n") + ex.Message;
                        if (standardMsgBox)
                            CoreFactory.CreateUserCommunicator(null).Error(ml.ml_string(2210, "Fehler"), mes);
                        else
                            using (var mf = new MessageForm())
                            {
                                mf.Icon = GEObüroMain.gbform.Icon;
                                mf.Message = mes;
                                mf.Text = ml.ml_string(2210, "Fehler");
                                mf.ShowDialog();
                            }
                        res = false;
                    }
                }

                return res;
            }


            /// <summary>
            /// Logs which element disappeared into which with both names, cut to at most 100
            /// characters.
            /// </summary>
            private void AddLogEintrag(int newID, string bleibend, string verschwindend)
            {
                string logeintrag =
                        string.Format(
                            ml.ml_string(2255, "verschmolzen: {0} ID {1} in ID {2} gelöscht {3} bleibend {4}"),
                            ElementTyp,
                            ElementID,
                            newID,
                            verschwindend,
                            bleibend
                        );
                if (logeintrag.Length > 100)
                    logeintrag = logeintrag.Substring(0, 100);
                Logger.Info(logeintrag);
            }

            /// <summary>
            /// Sets the staying address's Kundennummer to that of the disappearing one only where
            /// the staying value is null.
            /// </summary>
            private void CopyKundennummerIfEmpty(int newID)
            {
                var setSql = GetCopyUpdateWithSelectFromCurrentElement(newID, "Kundennummer");
                dbConnector.ExecuteNonQuery(setSql);
            }

            /// <summary>
            /// Same copy for GebDatum: only a null birth date on the staying address is filled.
            /// </summary>
            private void CopyGeburtsdatumIfEmpty(int newID)
            {
                var setSql = GetCopyUpdateWithSelectFromCurrentElement(newID, "GebDatum");
                dbConnector.ExecuteNonQuery(setSql);
            }

            /// <summary>
            /// Combines the notes of both addresses: nothing happens without source notes, a
            /// destination without notes receives them by one SQL copy, and otherwise the RTF of
            /// the destination gets the source appended.
            /// </summary>
            private void CopyNotiz(int destId)
            {
                string source = GetRtfNotizenSource();
                if (!IsNotizEmpty(source))
                {
                    string dest = GetRtfNotizenDest(destId);
                    if (IsNotizEmpty(dest)) CopyNotizFromSourceToDestIfEmpty(destId);
                    else CopyNotizFromSourceToDest(source, dest, destId);
                }
            }

            /// <summary>
            /// Only null counts as empty here, so an empty string is still treated as an existing
            /// note.
            /// </summary>
            private bool IsNotizEmpty(string rtf)
            {
                return rtf == null;
            }

            private void CopyNotizFromSourceToDest(string rtfSource, string rtfDest, int destId)
            {
                string notiz = MergeRtf(rtfSource, rtfDest);
                WriteNotizToDb(destId, notiz);
            }

            /// <summary>
            /// Parameters bind by position to the ? markers, first the note text, then the ID.
            /// </summary>
            private void WriteNotizToDb(int id, string rtfNotiz)
            {
                var sql = @"
update GBAdresse
set Notizen=?
where ID=?";
                dbConnector.ExecuteNonQuery(sql, rtfNotiz, id);
            }

            /// <summary>
            /// Plain text on either side is turned into RTF first; the result is the destination
            /// text, two line breaks and then the source text.
            /// </summary>
            private string MergeRtf(string rtfSource, string rtfDest)
            {
                rtfDest = RtfTools.IsValidRtf(rtfDest) ? rtfDest : RtfTools.ConvertTextToRtf(rtfDest);
                rtfSource = RtfTools.IsValidRtf(rtfSource) ? rtfSource : RtfTools.ConvertTextToRtf(rtfSource);
                rtfDest = RtfTools.AppendTextToRtf(rtfDest, Environment.NewLine);
                rtfDest = RtfTools.AppendTextToRtf(rtfDest, Environment.NewLine);
                rtfDest = RtfTools.AppendRtfToRtf(rtfDest, rtfSource);
                return rtfDest;
            }

            /// <summary>
            /// Runs the conditional copy, which still only writes when the destination's Notizen is
            /// null.
            /// </summary>
            private void CopyNotizFromSourceToDestIfEmpty(int destId)
            {
                var update = GetCopyUpdateWithSelectFromCurrentElement(destId, notizenColumnName);
                dbConnector.ExecuteNonQuery(update);
            }

            private string GetRtfNotizenDest(int destId)
            {
                var select = GetSelectFor(notizenColumnName, destId);
                return dbConnector.ExecuteScalar<string>(select);
            }

            private string GetRtfNotizenSource()
            {
                var select = GetSelectFromCurrentElementFor(notizenColumnName);
                return dbConnector.ExecuteScalar<string>(select);
            }

            private string GetCopyUpdateWithSelectFromCurrentElement(int newID, string columnName)
            {
                string selectFromCurrentElementFor = GetSelectFromCurrentElementFor(columnName);
                return GetCopyUpdate(newID, columnName, selectFromCurrentElementFor);
            }

            /// <summary>
            /// Produces e.g. "update GBAdresse set Kundennummer=(select Kundennummer from GBAdresse
            /// where ID=34) where Kundennummer is null and ID=12" for disappearing 34 and staying
            /// 12.
            /// </summary>
            private string GetCopyUpdate(int newID, string columnName, string selectFromCurrentElementFor)
            {
                return string.Format(@"
update GBAdresse
set {0}=({1})
where {2} is null and ID={3}", columnName, selectFromCurrentElementFor, columnName, newID);
            }

            private string GetSelectFromCurrentElementFor(string columnName)
            {
                return GetSelectFor(columnName, ElementID);
            }

            private string GetSelectFor(string columnName, int id)
            {
                return string.Format("select {0} from GBAdresse where ID={1}", columnName, id);
            }
        }

        /// <summary>
        /// One foreign key column of one table that references the parent element. The constructor
        /// decides whether its rows allow the parent's deletion, whether they are set to null or
        /// deleted, and which dependent objects must be deleted with them.
        /// </summary>
        public class Relation
        {
            private IDbConnector dbConnector;
            public readonly string ForeignTabName;
            public readonly string ForeignColName;
            public readonly bool Deletable;
            /// <summary>
            /// Statements run by Delete, including those of every dependent object it deleted.
            /// </summary>
            public readonly ArrayList Protokoll = new ArrayList();

            /// <summary>
            /// Count of blocking rows from the last check that ran, or 1 when a dependent object
            /// blocked; ToString shows it.
            /// </summary>
            private int undeletableCount = 0;
            private bool _merged = false;
            private readonly DelMerge parent;
            private readonly string pkey;
            /// <summary>
            /// Decides in Delete between setting the column to null and deleting the rows.
            /// </summary>
            private readonly bool _nullable;
            private readonly int ElementID;
            /// <summary>
            /// Objects deleted before this relation's own statement; null when none were loaded.
            /// </summary>
            private readonly ArrayList abhängigeObjekte;

            /// <summary>
            /// Order matters: the table-specific check comes first, nullability only for deletable
            /// relations, and dependent objects are loaded only when rows will be deleted
            /// (non-nullable column, or always for GBAuftrag). A single undeletable dependent
            /// object makes the whole relation undeletable.
            /// </summary>
            public Relation(DelMerge parent, string tabName, string colName, int elemID, IDbConnector dbConnector)
            {
                this.dbConnector = dbConnector;
                Merged = false;
                ForeignTabName = tabName;
                ForeignColName = colName;
                ElementID = elemID;
                this.parent = parent;
                Deletable = this.IsSpezialDeletable();
                if (Deletable)
                {
                    _nullable = this.IsNullable();
                    if (!_nullable || tabName == "GBAuftrag")
                    {
                        if (!(parent.ElementTyp == "Auftrag" && tabName == "GBVorgang"))
                        {// für Vorgänge an Aufträgen existiert kein Schalter dieses zu löschen
                            // GetPKey yields null when no other table references ForeignTabName,
                            // and then no dependent objects are loaded.
                            pkey = this.GetPKey();
                            if (pkey != null)
                            {
                                abhängigeObjekte = this.GetAbhängigeObjekte();
                                foreach (DelObjekt o in abhängigeObjekte)
                                {
                                    if (!o.Deletable)
                                    {
                                        Deletable = false;
                                        undeletableCount++;
                                        break;
                                    }
                                }
                            }
                        }
                        // On order deletion, deletable addresses used only by this order are
                        // deleted with it.
                        if (parent.ElementTyp == "Auftrag" && tabName == "GBAuftragAdresse")
                        {
                            // This replaces any list loaded just above, so for this relation only
                            // the addresses found here are deleted along with the order.
                            abhängigeObjekte = this.GetLöschbareAdressen();
                        }
                    }
                }
            }

            public bool Merged { get => _merged; set => _merged = value; }

            /// <summary>
            /// GBTagezeile, GBBuchung and GBVorgang (unless the parent is an address) are always
            /// treated as non-nullable, so their rows get deleted. Other columns ask sp_columns,
            /// where NULLABLE 1 means nulls are allowed.
            /// </summary>
            private bool IsNullable()
            {
                if (this.ForeignTabName == "GBTagezeile")
                    return false;
                if (this.ForeignTabName == "GBVorgang" && this.parent.ElementTyp != "Adresse")
                    return false;
                if (this.ForeignTabName == "GBBuchung")
                    return false;

                string sql = "EXEC sp_columns @table_name = '" + ForeignTabName + "', @column_name = '" + ForeignColName + "'";
                DataSet ds = new DataSet();

                using (var da = dbConnector.CreateDataAdapter(sql))
                {
                    da.Fill(ds);
                }

                if (Convert.ToInt32(ds.Tables[0].Rows[0]["NULLABLE"]) == 1)
                    return true;
                else
                    return false;
            }

            /// <summary>
            /// Runs sp_fkeys for ForeignTabName as referenced table and takes PKCOLUMN_NAME of the
            /// first row, the key column that other tables point at; with no referencing table the
            /// result is null.
            /// </summary>
            private string GetPKey()
            {
                DataTable dtPKey = new DataTable();

                string sql = "EXEC sp_fkeys @pkTable_name = N'" + ForeignTabName + "'";
                using (var da = dbConnector.CreateDataAdapter(sql))
                {
                    da.Fill(dtPKey);
                }

                if (dtPKey.Rows.Count > 0)
                {
                    return dtPKey.Rows[0]["PKCOLUMN_NAME"].ToString();
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// Picks the deletability rule per referencing table; tables not listed never block.
            /// Sub-orders in GBAuftrag never block an order's deletion, and GBGemarkungAdresse rows
            /// never block a Gemarkung's.
            /// </summary>
            private bool IsSpezialDeletable()
            {
                switch (ForeignTabName)
                {
                    case "GBAuftrag":
                        if (this.parent.ElementTyp == "Auftrag")
                            return true;
                        else
                            return this.IsXxxDeletable();
                    case "GBMitarbeiter":
                    case "GBBenutzer":
                    case "GBFirma":
                        return this.IsXxxDeletable();
                    case "GBGemarkungAdresse":
                        return this.parent.ElementTyp == "Gemarkung" || this.IsXxxDeletable();
                    case "GBVorgang":
                        return this.IsVorgangDeletable();
                    case "GBTagezeile":
                        return this.IsTageszeileDeletable();
                    case "GBBuchung":
                        return this.IsBuchungDeletable();
                    case "GBRechnung":
                        return this.IsRechnungDeletable();
                    case "GBAuftragGemarkung":
                        return this.IsGemarkungDeletable();
                    default:
                        return true;
                }
            }

            /// <summary>
            /// Any referencing row blocks, e.g. 2 GBMitarbeiter rows pointing at an address make it
            /// undeletable and show 2 in ToString.
            /// </summary>
            private bool IsXxxDeletable()
            {
                string cmdText = "Select count(*) from " + ForeignTabName + " where " + ForeignColName + "=" + ElementID.ToString();
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            /// <summary>
            /// Counts rows whose Datum plus RechnungsAufbewahrungsfrist years still lies after the
            /// current Central European time; e.g. with 10 years a row dated 8 years back blocks,
            /// one dated 11 years back does not.
            /// </summary>
            private bool IsRechnungDeletable()
            {
                string cmdText = string.Format("Select count(*) from {0} where dateadd(yy," + GEObüroMain.GBEinstellungen.RechnungsAufbewahrungsfrist.ToString() + ",Datum)>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and {1}={2}", ForeignTabName, ForeignColName, ElementID);
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            private bool IsGemarkungDeletable()
            {
                // Rows linked via #Auftrag never block; through any other column every row does.
                if (ForeignColName == "#Auftrag") return true;

                string cmdText = string.Format("Select count(*) from {0} where {1} = {2}", ForeignTabName, ForeignColName, ElementID);
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            /// <summary>
            /// Counts rows with #Vorgangsart from 2 to 9; for columns other than #Adresse only
            /// those with a Frist and no Ende count. Any counted row blocks.
            /// </summary>
            private bool IsVorgangDeletable()
            {
                string cmdText = "Select count(*) from GBVorgang where #Vorgangsart>1 and #Vorgangsart<10 and "
                    + ForeignColName + " = " + ElementID.ToString();
                if (ForeignColName != "#Adresse")
                    cmdText += " and Frist is not null and Ende is null";
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            /// <summary>
            /// Rows block only when abgerechnet is 0 and they carry an #Auftrag.
            /// </summary>
            private bool IsTageszeileDeletable()
            {
                string cmdText = "Select count(*) from " + ForeignTabName + " where abgerechnet=0 "
                    + "and #Auftrag is not null and " + ForeignColName + "=" + ElementID.ToString();
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            /// <summary>
            /// Without the BS_FIBU module and with SFibuFormat keine, bookings never block;
            /// otherwise rows with buchen=1 do.
            /// </summary>
            private bool IsBuchungDeletable()
            {
                if (!GEObüroMain.LizenzManager.Module.BS_FIBU && GEObüroMain.GBEinstellungen.SFibuFormat == SFIBUFormat.keine)
                    return true;

                string cmdText = "Select count(*) from " + ForeignTabName + " where buchen=1 and "
                    + ForeignColName + " = " + ElementID.ToString();
                undeletableCount = dbConnector.ExecuteScalar<int>(cmdText);
                return undeletableCount == 0;
            }

            /// <summary>
            /// Loads the key values of the referencing rows and wraps each in a DelObjekt whose
            /// type is the table name with "GB" removed, e.g. GBVorgang gives "Vorgang". For the
            /// hauptauftrag column only sections (abschnitt set) are taken. Each DelObjekt builds
            /// its own relations, so this recurses down the dependencies.
            /// </summary>
            private ArrayList GetAbhängigeObjekte()
            {

                ArrayList arr = new ArrayList();

                string cmdText = "Select " + pkey + " from " + ForeignTabName + " where " + ForeignColName + "=" + ElementID.ToString();
                if (ForeignColName == "#Auftrag#Hauptauftrag")
                    cmdText += " and Abschnitt is not null";

                DataTable dt = new DataTable();

                using (var da = dbConnector.CreateDataAdapter(cmdText))
                {
                    da.Fill(dt);
                }

                string elemTyp = ForeignTabName.Replace("GB", "");
                foreach (DataRow row in dt.Rows)
                {
                    int id = Convert.ToInt32(row[0]);
                    DelObjekt obj = new DelObjekt(elemTyp, id, dbConnector);
                    // Kept are write-protected objects (relations null) and objects with relations
                    // of their own; an object without relations is removed by this relation's own
                    // delete statement instead.
                    if (obj.ForeignRelations == null || obj.ForeignRelations.Count > 0)
                        arr.Add(obj);
                }

                return arr;
            }

            /// <summary>
            /// Finds addresses of this order whose dauernd is 0, that no other order row links and
            /// no GBVorgang references, and keeps only those whose DelObjekt is deletable.
            /// </summary>
            private ArrayList GetLöschbareAdressen()
            {
                ArrayList arr = new ArrayList();

                string cmdText = "Select a.#Adresse from " + ForeignTabName + " a "
                        + "join GBAdresse on a.#Adresse=GBAdresse.ID "
                        + "left join " + ForeignTabName + " b on b.#Adresse=GBAdresse.ID and b.#Auftrag!=" + ElementID.ToString()
                        + " left join GBVorgang v on v.#Adresse=GBAdresse.ID "
                        + " where dauernd=0 and b.#Adresse is null and v.#Adresse is null and a." + ForeignColName + "=" + ElementID.ToString();

                DataTable dt = new DataTable();

                using (var da = dbConnector.CreateDataAdapter(cmdText))
                {
                    da.Fill(dt);
                }

                foreach (DataRow row in dt.Rows)
                {
                    int id = Convert.ToInt32(row[0]);
                    DelObjekt adresse = new DelObjekt("Adresse", id, dbConnector);
                    if (adresse.Deletable)
                        arr.Add(adresse);
                }
                return arr;
            }

            /// <summary>
            /// Deletes dependent objects first, then nulls or deletes this relation's rows, and
            /// returns a status text naming the table.
            /// </summary>
            public string Delete()
            {
                if (abhängigeObjekte != null)
                    foreach (DelObjekt o in abhängigeObjekte)
                    {
                        o.Delete();
                        Protokoll.AddRange(o.Protokoll);
                    }

                if (_nullable)
                {
                    NullMe();
                    return String.Format("{0} auf 'null' gesetzt!", ForeignTabName);
                }
                else
                {
                    DeleteMe();
                    return String.Format(ml.ml_string(1733, "{0} gelöscht!"), ForeignTabName);
                }
            }

            private void DeleteMe()
            {
                string del = String.Format("delete from {0} where {1} = {2}", ForeignTabName, ForeignColName, ElementID);
                Protokoll.Add(del);
                dbConnector.ExecuteNonQuery(del);
            }

            private void NullMe()
            {
                // Produces e.g. "update GBVorgang set #Adresse=null where #Adresse=34".
                string del = String.Format("update {0} set {1}=null where {2}={3}", ForeignTabName, ForeignColName, ForeignColName, ElementID);
                Protokoll.Add(del);
                dbConnector.ExecuteNonQuery(del);
            }


            /// <summary>
            /// Drops the first two characters of the table name, e.g. GBVorgang with 3 blocking
            /// rows is shown with "Vorgang" and 3.
            /// </summary>
            public override string ToString()
            {
                return String.Format(ml.ml_string(1734, "{0} ({1} Elemente)"), ForeignTabName.Substring(2), undeletableCount);
            }
        }


        /// <summary>
        /// Chains to the main constructor first, so the context menu, Name and default report exist
        /// before the spell checker is set up. The checker only gets this control as its container
        /// when the spell-check setting is active.
        /// </summary>
        public GBControl()
            : this(true)
        {
            if (Designer.DesignMode) return;
            spellChecker.SpellCheckMode = DevExpress.XtraSpellChecker.SpellCheckMode.AsYouType;
            spellChecker.CheckAsYouTypeOptions.CheckControlsInParentContainer = true;
            spellChecker.Culture = CultureInfo.CurrentCulture;
            if (GEObüroMain.GBEinstellungen.RechtschreibprüfungAktiv)
            {
                spellChecker.ParentContainer = this;
            }
        }

        private readonly DevExpress.XtraSpellChecker.SpellChecker spellChecker = new DevExpress.XtraSpellChecker.SpellChecker();
        /// <summary>
        /// Passed to FormMerge when merging the current element.
        /// </summary>
        protected string excludedMergeIDs = string.Empty;
        /// <summary>
        /// Format for the report title: {0} window title, {1} element name, {2} category name.
        /// </summary>
        protected string titelTextFormat = "{0} {1} {2}";

        /// <summary>
        /// Name becomes the class name, which GetZugriffsrecht and MarkForLookUpEditReload use as
        /// key. The super-user menu is only built when requested and the user is a super user.
        /// </summary>
        public GBControl(bool createContextMenuForSuperUser)
        {
            if (Designer.DesignMode)
                return;
            BackColor = Color.Transparent;
            if (createContextMenuForSuperUser && GEObüroMain.IsSuperUser)
                CreateContextMenuForSuperUser();
            Name = GetTypeName();
            defaultReport = new InputFieldsReport(this);
        }

        private string GetTypeName()
        {
            var type = GetType();
            return type.Name;
        }

        protected virtual void CreateContextMenuForSuperUser()
        {
            ContextMenu = new ContextMenu(new MenuItem[] { 
                            new ContextMenuItem(ml.ml_string(2241, "SQL-Kommando in Zwischenablage"), 
                                new EventHandler(Sql2ClipBoard_Click))
                });
        }

        /// <summary>
        /// Releases the spell checker (its errors ignored), the adapter and the DataSet, and
        /// detaches the command builder from the adapter before dropping it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (spellChecker?.Dictionaries != null)
                {
                    try
                    {
                        spellChecker?.Dispose();
                    }
                    catch { }
                }
                if (da != null)
                {
                    da.Dispose();
                    da = null;
                }
                if (ds != null)
                {
                    ds.Clear();
                    ds.Dispose();
                    ds = null;
                }
                if (commandBuilder != null)
                {
                    commandBuilder.DataAdapter = null;
                    commandBuilder = null;
                }
            }
        }

        /// <summary>
        /// Adds an invisible child GBControl that carries the given DockManager; it runs the full
        /// constructor like any other instance.
        /// </summary>
        protected void AddDockManagerForSaveChanges(DockManager dockManager)
        {
            var dummy = new GBControl();
            dummy.Visible = false;
            this.Controls.Add(dummy);
            dummy.DockManager = dockManager;
        }

        protected virtual void OnReadyForLoadingChanged()
        {
            ReadyForLoadingChanged?.Invoke(this, EventArgs.Empty);
        }

        public virtual void InitializeForFirstUsage()
        {
            LogWriter.Debug(Logger, this, Name, null, nameof(InitializeForFirstUsage));
        }

        /// <summary>
        /// Copies the current select text to the clipboard; nothing happens before a first load.
        /// </summary>
        public void Sql2ClipBoard_Click(object sender, EventArgs e)
        {
            if (da != null)
                Clipboard.SetDataObject(da.SelectCommand.CommandText, true);
        }

        /// <summary>
        /// Compares only the part before the last "where", e.g. "select * from GBAdresse where
        /// ID=5" and "...where ID=7" count as the same select. Without "where" the whole new select
        /// must be a prefix of the old one.
        /// </summary>
        protected virtual bool IsSameSelect(string select, string daSelect)
        {
            int wherePos = select.ToLower().LastIndexOf("where");
            if (wherePos < 0)
                wherePos = select.Length;
            return daSelect.StartsWith(select.Substring(0, wherePos));
        }

        protected override void OnFirstLoad()
        {
            base.OnFirstLoad();
            new LayoutControlColorizeTabBySelectionInitializer(this);
        }

        /// <summary>
        /// Loads data for an element or a given SQL string and rebinds. A generated select reads
        /// table "GB" + type (with "_" before it for Artikel, Kaufartikel and
        /// Leistungsverzeichnis); ID "-1" adds "where 0=1", which returns no rows but the schema.
        /// Errors show the SQL with the message instead of being thrown.
        /// </summary>
        public virtual void SetSelect(SelectEventArgs e)
        {
            // Loading a different element forgets the ID of the last insert.
            if (LastRowInserted && e.ElementId != LastInsertedID.ToString())
                LastInsertedID = -1;

            readOnlyColumnHash = new Hashtable();
            _currentelem = e;
            string sql = e.SqlString;
            bool sameSelect = false;
            try
            {
                if (sql == null)
                {
                    string prefix = string.Empty;
                    string typ = e.ElementTyp;
                    if (typ == "Artikel" || typ == "Kaufartikel" || typ == "Leistungsverzeichnis")
                        prefix = "_";
                    sql = "Select " + what + " from " + prefix + "GB" + e.ElementTyp;
                    if (e.ElementId != null)
                    {
                        if (e.ElementId == "-1")
                            sql += " where 0=1";
                        else
                            sql += " where ID=" + e.ElementId;
                        // _where is only appended together with an ID condition.
                        if (_where != null)
                            sql += " and " + _where;
                    }
                }
                if (sql.Length > 0)
                {
                    // Order is appended to given SQL strings as well.
                    if (Order != null)
                        sql += " order by " + Order;

                    if (da == null)
                    {
                        da = DbConnector.CreateDataAdapter(sql);
                        // The timeout only raises a positive command timeout that is lower; 0,
                        // which means no limit, is left alone.
                        if (timeout.HasValue && da.SelectCommand.CommandTimeout > 0
                            && da.SelectCommand.CommandTimeout < timeout.Value)
                            da.SelectCommand.CommandTimeout = timeout.Value;
                    }
                    else
                    {
                        sameSelect = ds != null && IsSameSelect(sql, da.SelectCommand.CommandText);
                        da.SelectCommand.CommandText = sql;
                        // A reused adapter is rebound to the connector's current connection and
                        // transaction, so loads during a transaction see its uncommitted rows.
                        da.SelectCommand.Connection = DbConnector.Connection;
                        da.SelectCommand.Transaction = DbConnector.Transaction;
                    }
                    // Key information is only read for editable loads of a new select; a same
                    // select keeps the columns already in the table.
                    da.MissingSchemaAction = !readOnly && !LoadWithoutKey && !sameSelect
                        ? MissingSchemaAction.AddWithKey
                        : MissingSchemaAction.Add;

                    // A same select keeps the table and its columns and only clears rows; a
                    // different select drops the tables so the new schema is built.
                    if (ds == null)
                        ds = new DataSet();
                    else if (sameSelect)
                        ds.Clear();
                    else
                        ds.Tables.Clear();

                    Cursor oldCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    LogWriter.Trace(Logger, this, da.SelectCommand.CommandText, null, nameof(SetSelect));

                    // Column ReadOnly flags of an existing table are saved before Fill and set
                    // back afterwards.
                    bool[] columnReadOnly = null;
                    DataTable table = null;
                    if (ds.Tables.Count > 0)
                    {
                        table = ds.Tables[0];
                        columnReadOnly = new bool[table.Columns.Count];
                        for (int i = 0; i < columnReadOnly.Length; i++)
                            columnReadOnly[i] = table.Columns[i].ReadOnly;
                    }
                    if (SelectParameter != null)
                    {
                        da.SelectCommand.Parameters.Clear();
                        foreach (OleDbParameter p in SelectParameter)
                            da.SelectCommand.Parameters.Add(p);
                    }
                    // Fills the existing table by its name, or a new one named "Table".
                    da.Fill(ds, table?.TableName ?? "Table");
                    // With no table after Fill the method returns without rebinding and without
                    // raising the loaded events.
                    if (ds.Tables.Count == 0)
                        return;
                    if (columnReadOnly != null)
                    {
                        for (int i = 0; i < columnReadOnly.Length; i++)
                            table.Columns[i].ReadOnly = columnReadOnly[i];
                    }
                    Cursor.Current = oldCursor;

                    new DataTableInitializer(ds.Tables[0]).Init();
                    if (!readOnly)
                        SetDefaultValuesForColumns();
                    // Binding manager for the first table; HasChanges, EndCurrentEdit and
                    // setReadOnly all work on it.
                    _bm = BindingContext[ds.Tables[0], ""];
                }
                OnLoaded(e);
            }
            catch (Exception ex)
            {
                ErrorMessage(sql + "\n" + ex.Message);
            }
        }

        /// <summary>
        /// Sets column defaults for the table found after " from " in the select and, when
        /// CountBsMulti is 1 and a #Firma column exists, the current Firma ID as its default.
        /// </summary>
        protected void SetDefaultValuesForColumns()
        {
            DataTable table = ds.Tables[0];
            string tableName = GetTableName(da.SelectCommand.CommandText);
            if (tableName != null)
                new DataTableDefaultValues(table, DbConnector).SetDefaultValuesForColumnsOf(tableName);
            if (GEObüroMain.LizenzManager.ModulInfo.CountBsMulti == 1 && table.Columns.Contains("#Firma"))
            {
                if (Firma.Id.HasValue)
                    table.Columns["#Firma"].DefaultValue = Firma.Id.Value;
            }
        }

        /// <summary>
        /// Rejects this control's changes, then those of every nested GBControl that holds a
        /// DataSet.
        /// </summary>
        public virtual void RejectChanges()
        {
            rejectChanges();
            rejectChanges(this);
        }

        /// <summary>
        /// Keeps descending into GBControl children too, so GBControls at any depth are reached.
        /// </summary>
        private void rejectChanges(Control c)
        {
            foreach (Control child in c.Controls)
            {
                var gbControl = child as GBControl;
                if (gbControl != null && gbControl.ds != null)
                    gbControl.rejectChanges();
                rejectChanges(child);
            }
        }

        /// <summary>
        /// Cancels a pending edit first, then restores the DataSet's original values.
        /// </summary>
        protected virtual void rejectChanges()
        {
            if (ds != null)
            {
                if (_bm != null)
                    _bm.CancelCurrentEdit();
                ds.RejectChanges();
            }
        }

        /// <summary>
        /// Clears the current element and rows here; nested GBControls run their own Reset, which
        /// descends further.
        /// </summary>
        public virtual void Reset()
        {
            _currentelem = null;
            if (ds != null)
                ds.Clear();
            Reset(this);
        }

        private void Reset(Control c)
        {
            foreach (Control child in c.Controls)
            {
                var gbControl = child as GBControl;
                if (gbControl != null)
                    gbControl.Reset();
                else
                    Reset(child);
            }
        }

        /// <summary>
        /// Switching to read-only the first time after a load stores each column's own ReadOnly
        /// flag; switching back restores those flags instead of making every column writable. The
        /// bound DataView then allows or forbids edit, new and delete.
        /// </summary>
        private void setReadOnly()
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                bool saveColumnStates = readOnlyColumnHash.Count == 0;
                foreach (DataColumn column in ds.Tables[0].Columns)
                {
                    bool columnReadOnly = readOnly;
                    if (readOnly)
                    {
                        if (saveColumnStates)
                            readOnlyColumnHash.Add(column.ColumnName, column.ReadOnly);
                    }
                    else if (readOnlyColumnHash.ContainsKey(column.ColumnName))
                        columnReadOnly = (bool)readOnlyColumnHash[column.ColumnName];
                    column.ReadOnly = columnReadOnly;
                }
                // Assumes the binding manager is a CurrencyManager over a DataView, as created by
                // SetSelect.
                DataView view = (DataView)((CurrencyManager)_bm).List;
                view.AllowEdit = view.AllowNew = view.AllowDelete = !readOnly;
            }
        }

        /// <summary>
        /// Works on the lower-cased select, e.g. "Select * from GBAdresse where ID=5" gives
        /// "gbadresse"; null when " from " is missing.
        /// </summary>
        private string GetTableName(string select)
        {
            string lower = select.ToLower();
            int start = lower.IndexOf(" from ");
            if (start < 0)
                return null;
            start += 6;
            int end = lower.IndexOf(" ", start);
            if (end < 0)
                end = lower.Length;
            // Returns the word after the first " from " in lower case; without a following space
            // the rest of the select is the name.
            return lower.Substring(start, end - start);
        }

        [DefaultValue(null)]
        public DockManager DockManager { get; set; }

        /// <summary>
        /// Virtual entry point; the private check below also ends the current edit and accepts rows
        /// whose values did not really change.
        /// </summary>
        public virtual bool HasChanges()
        {
            return hasChanges();
        }

        /// <summary>
        /// True only when the binding manager has at least one row.
        /// </summary>
        protected bool ExistBindingManager()
        {
            return _bm?.Count > 0;
        }

        protected void EndCurrentEdit()
        {
            if (!ExistBindingManager())
                return;
            EndCurrentEdit(_bm);
            EndEdit();
        }

        protected virtual void EndEdit()
        {
        }

        /// <summary>
        /// Ends the edit only when the current item is no DataRowView or one in edit mode.
        /// </summary>
        protected void EndCurrentEdit(BindingManagerBase bindingManagerBase)
        {
            var rowView = bindingManagerBase.Current as DataRowView;
            if (rowView == null || rowView.IsEdit)
                bindingManagerBase.EndCurrentEdit();
        }

        /// <summary>
        /// An edit that cannot be ended counts as a change. Added or deleted rows count at once;
        /// modified rows count only if RowHasChanges finds a real difference, otherwise they are
        /// accepted so they stop counting. Remaining changes in the DataSet decide the result.
        /// </summary>
        private bool hasChanges()
        {
            if (ExistBindingManager())
            {
                try
                {
                    EndCurrentEdit();
                }
                catch
                {
                    return true;
                }
                DataTable table = GetCurrentDataTable();
                // Empty strings become null first, so a cleared field equals an originally null
                // value.
                table.NullEmptyStrings();
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    DataRow row = table.Rows[r];
                    if (row.RowState == DataRowState.Unchanged)
                        continue;
                    if (row.RowState != DataRowState.Modified)
                        return true;
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        if (RowHasChanges(row, c))
                            return true;
                    }
                    row.AcceptChanges();
                }
            }
            return ds != null && ds.HasChanges();
        }

        /// <summary>
        /// Prefers the first table of the DataSet and falls back to the table behind the binding
        /// manager's current row.
        /// </summary>
        protected DataTable GetCurrentDataTable()
        {
            var tables = ds?.Tables;
            if (tables != null && tables.Count > 0)
                return tables[0];
            if (_bm == null)
                return null;
            return ((DataRowView)_bm.Current).DataView.Table;
        }

        /// <summary>
        /// A value differs only when both Equals and the text form differ, e.g. original DBNull and
        /// current empty string both read as "" and count as unchanged.
        /// </summary>
        protected virtual bool RowHasChanges(DataRow r, int i)
        {
            object current = r[i] ?? DBNull.Value;
            object original = r[i, DataRowVersion.Original] ?? DBNull.Value;
            return !current.Equals(original) && current.ToString() != original.ToString();
        }

        public VELVORA.GEObüro.Windows.Forms.FormDetail FormDetail
        {
            get { return FindForm() as VELVORA.GEObüro.Windows.Forms.FormDetail; }
        }

        [DefaultValue(null)]
        public INavigator Navigator { get; set; }

        public event SelectEventHandler Selected;
        public event EventHandler DataLoaded;
        public static event EventHandler Saved;
        public static event EventHandler Loaded;

        public virtual Control FirstFocusedControl
        {
            get
            {
                return null;
            }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public VELVORA.Core.Contracts.Controller.IDefaultController Controller
        {
            get;
            set;
        }

        [Browsable(false)]
        public BindingManagerBase Bm
        {
            get { return _bm; }
        }

        [Browsable(false)]
        public SelectEventArgs CurrentElem
        {
            get { return _currentelem; }
        }

        /// <summary>
        /// True without a current element or when its ID is "-1".
        /// </summary>
        public bool IsCurrentElementNew()
        {
            return _currentelem == null || _currentelem.ElementId == string.Format("{0}", -1);
        }

        [DefaultValue(false)]
        public bool StandardQuer
        {
            get;
            set;
        }

        /// <summary>
        /// Falls back to GBDB.Instance when no connector was set; in the designer it is null.
        /// </summary>
        [DefaultValue(null)]
        public IDbConnector DbConnector
        {
            get
            {
                if (Designer.DesignMode) return null;
                return dbConnector ?? GBDB.Instance;
            }
            set
            {
                dbConnector = value;
            }
        }

        /// <summary>
        /// Virtual, so subclasses can supply another binding manager.
        /// </summary>
        protected virtual System.Windows.Forms.BindingManagerBase _bm { get; set; }

        protected SelectEventArgs _currentelem { get; set; }


        /// <summary>
        /// When set, SetSelect replaces the select command's parameters with these before every
        /// Fill.
        /// </summary>
        [DefaultValue(null)]
        public OleDbParameter[] SelectParameter
        {
            get;
            set;
        }

        public DataSet DataSet
        {
            get { return ds; }
        }

        /// <summary>
        /// An empty value is replaced on first read by the StandardQuer or Standard text and kept.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public string DruckArt
        {
            get
            {
                if (Designer.DesignMode) return string.Empty;
                if (string.IsNullOrEmpty(druckArt))
                    druckArt = StandardQuer ? ml.ml_string(4623, "StandardQuer") : ml.ml_string(1098, "Standard");
                return druckArt;
            }
            set
            {
                druckArt = value;
            }
        }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool SofortLöschen
        { get; set; }

        [Browsable(false)]
        [DefaultValue(false)]
        public virtual bool SofortLaden
        { get; set; }

        [Browsable(false)]
        [DefaultValue(false)]
        public bool AutoOpen
        { get; set; }

        /// <summary>
        /// The setter only raises ReadyForLoadingChanged on a real change and outside the designer;
        /// only SetReadyForLoading sets it.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool ReadyForLoading
        {
            get { return readyForLoading; }
            private set
            {
                if (readyForLoading == value) return;
                readyForLoading = value;
                if (!Designer.DesignMode)
                    OnReadyForLoadingChanged();
            }
        }

        public event EventHandler ReadyForLoadingChanged;

        public void SetReadyForLoading()
        {
            LogWriter.Debug(Logger, this, Name, null, nameof(SetReadyForLoading));
            ReadyForLoading = true;
        }

        public bool ShouldSerializeSettings()
        {
            return false;
        }

        public void ResetSettings()
        {

        }

        protected void RefreshStandardSettings()
        {
            if (FindForm() is VELVORAForm fm && fm.SettingsController != null)
            {
                fm.SettingsController.Save();
                fm.SettingsController.Restore();
            }
        }

        /// <summary>
        /// Stored as object[] { DruckArt, SofortLöschen }. A plain string sets only DruckArt, and
        /// SofortLöschen becomes true only for a boolean true.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public virtual object Settings
        {
            get
            {
                if (Designer.DesignMode)
                    return null;

                return new object[] { DruckArt, SofortLöschen };
            }
            set
            {
                if (Designer.DesignMode || value == null) return;
                if (value is string)
                {
                    DruckArt = (string)value;
                    return;
                }
                if (value is object[])
                {
                    object[] o = value as object[];
                    DruckArt = (string)o[0];
                    SofortLöschen = true.Equals(o[1]);
                }
            }
        }

        [Browsable(false)]
        public virtual bool RechteBerücksichtigen
        {
            get { return true; }
        }

        /// <summary>
        /// Set by OnUpdating after an insert; -1 means no row was inserted for the current element.
        /// </summary>
        [Browsable(false)]
        public int LastInsertedID { get; private set; } = -1;

        [Browsable(false)]
        public bool LastRowInserted { get { return LastInsertedID != -1; } }

        /// <summary>
        /// With notDeleteableIfGridFocused set, the control is not deletable while the focused grid
        /// has selected rows.
        /// </summary>
        public virtual bool IsDeletable()
        {
            if (deleteable && notDeleteableIfGridFocused)
            {
                var fm = FindForm() as VELVORAForm;
                if (fm != null)
                {
                    var ctrl = fm.FocusedControl;
                    var sdg = ctrl as SelectableDataGrid;
                    if (sdg != null && sdg.ExistSelectedRows())
                        return false;
                    var gridControl = ctrl as DevExpress.XtraGrid.GridControl;
                    if (gridControl != null)
                    {
                        var gw = gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        if (gw != null && gw.SelectedRowsCount > 0)
                            return false;
                    }
                }
            }
            return deleteable;
        }

        [DefaultValue(null)]
        [ml_Description(4718, "Default-Sortierreihenfolge für den Inhalt des Grids")]
        public string Order
        {
            get;
            set;
        }

        [DefaultValue(false)]
        [ml_Description(4719, "Schaltet das Abrufen der Spalteninformationen ab.")]
        public bool LoadWithoutKey
        {
            get;
            set;
        }

        [DefaultValue(null)]
        public bool? ForceReadOnly { get; set; }

        /// <summary>
        /// The getter prefers ForceReadOnly. The setter compares with the stored flag first, so
        /// with ForceReadOnly set the stored flag becomes the forced value; ReadOnlyChanged fires
        /// even in the designer.
        /// </summary>
        [DefaultValue(false), Description("schaltet die Tabelle nach Setselect auf ReadOnly Modus")]
        public bool ReadOnly
        {
            get { return ForceReadOnly ?? readOnly; }
            set
            {
                if (value == readOnly) return;
                readOnly = ForceReadOnly ?? value;
                if (!Designer.DesignMode)
                    setReadOnly();
                ReadOnlyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Column list of generated selects.
        /// </summary>
        protected string what = "*";

        /// <summary>
        /// Original ReadOnly flags by column name, filled by setReadOnly and emptied by SetSelect.
        /// </summary>
        protected Hashtable readOnlyColumnHash = new Hashtable();

        public const string ObjektName = "Objekt";
        protected bool isNeuProcessing;

        private IDbConnector dbConnector;
        private bool readOnly;
        private IReport defaultReport;
        protected bool readyForLoading = false;
        protected bool deleteable = false;
        protected bool notDeleteableIfGridFocused = false;
        /// <summary>
        /// Minimum command timeout in seconds applied by SetSelect.
        /// </summary>
        protected int? timeout;
        /// <summary>
        /// Extra condition joined with "and" to generated selects by ID.
        /// </summary>
        protected string _where;
        private string druckArt = string.Empty;

        protected OleDbDataAdapter da;
        protected DataSet ds;
        protected CommandBuilder commandBuilder;
        private static readonly Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        #region IGBObjekt Members

        /// <summary>
        /// Explicit interface members that hand on the control's own Name and Validate.
        /// </summary>
        string IGBObjekt.Name
        {
            get { return base.Name; }
        }

        bool IGBObjekt.Validate()
        {
            return base.Validate();
        }

        #endregion

        public event EventHandler ReadOnlyChanged;

        /// <summary>
        /// Nesting depth of SuspendDrawing calls.
        /// </summary>
        private int suspendCounter;

        private const int WM_SETREDRAW = 11;

        /// <summary>
        /// Grid position and focused control saved before saving or reloading and restored
        /// afterwards.
        /// </summary>
        private int? focusedRowHandle = null;
        private DataGridCell? savedCurrentCell = null;
        private Control savedFocusControl = null;

        /// <summary>
        /// Only the first of nested calls suspends painting; invisible controls are ignored.
        /// </summary>
        public void SuspendDrawing()
        {
            if (!Visible) return;

            if (suspendCounter == 0) this.SuspendPainting();
            suspendCounter++;
        }

        /// <summary>
        /// Painting resumes when the count reaches 0 again; extra calls cannot push it below 0.
        /// </summary>
        public void ResumeDrawing()
        {
            if (!Visible) return;

            suspendCounter--;
            if (suspendCounter < 0)
                suspendCounter = 0;

            if (suspendCounter == 0) this.ResumePainting();
        }

        public virtual void SaveChanges()
        {
            saveChanges();
        }

        protected virtual CommandBuilder createCommandBuilder(OleDbDataAdapter da)
        {
            return new CommandBuilder(da, true, false);
        }

        /// <summary>
        /// Works only when hasChanges reports changes. The adapter is rebound to the current
        /// connection and transaction, a command builder is created when none exists for this
        /// adapter, and RowUpdating is removed before being added so it is never attached twice.
        /// Only the first table is written.
        /// </summary>
        protected void saveChanges()
        {
            if (hasChanges())
            {
                da.SelectCommand.Connection = DbConnector.Connection;
                da.SelectCommand.Transaction = DbConnector.Transaction;
                if ((commandBuilder == null) || (commandBuilder.DataAdapter != da))
                {
                    commandBuilder = createCommandBuilder(da);
                    da.RowUpdating -= new OleDbRowUpdatingEventHandler(OnUpdating);
                    da.RowUpdating += new OleDbRowUpdatingEventHandler(OnUpdating);
                }
                else if (DbConnector.Transaction != null)
                    commandBuilder.RefreshSchema();
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    var currentTable = GetCurrentDataTable();
                    da.Update(currentTable);


                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// For inserts into tables with an ID column the handler appends an identity select, runs
        /// the insert itself, stores the returned ID in the row, accepts it and tells the adapter
        /// to skip the row so it is not inserted a second time.
        /// </summary>
        protected virtual void OnUpdating(object o, OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType == System.Data.StatementType.Insert &&
                e.Row.Table.Columns.Contains("ID"))
            {
                e.Command.CommandText +=
                    ";Select coalesce(Scope_Identity(),@@IDENTITY);";
                object result = e.Command.ExecuteScalar();
                e.Row["ID"] = result;
                e.Row.AcceptChanges();
                e.Status = System.Data.UpdateStatus.SkipCurrentRow;
                LastInsertedID = Convert.ToInt32(result);
            }


        }

        /// <summary>
        /// Deletes the current element through DelObjekt.Delete inside the caller's transaction and
        /// resets the control when it was deleted. The ID must be numeric, otherwise Convert
        /// throws.
        /// </summary>
        protected virtual bool Delete()
        {
            bool deleted = false;
            if (CurrentElem != null && CurrentElem.ElementTyp != null && CurrentElem.ElementId != null)
            {
                int id = Convert.ToInt32(CurrentElem.ElementId);

                deleted = DelObjekt.Delete(CurrentElem.ElementTyp, id, DbConnector);

                if (deleted) Reset();
            }

            return deleted;
        }

        /// <summary>
        /// Shows the merge dialog modally and reloads the current element afterwards, whatever the
        /// dialog did.
        /// </summary>
        protected virtual void Merge()
        {
            if (CurrentElem != null && CurrentElem.ElementId != null)
            {
                new FormMerge(CurrentElem, excludedMergeIDs, DbConnector).ShowDialog(this);
                this.Requery();
            }
        }

        /// <summary>
        /// Reloads by element ID when one is set, otherwise reruns the stored SQL; with neither
        /// nothing is loaded.
        /// </summary>
        protected virtual void Requery()
        {
            if (CurrentElem != null)
            {
                if (CurrentElem.ElementId != null)
                    SetSelect(new SelectEventArgs(CurrentElem.ElementTyp, CurrentElem.ElementId));
                else
                    if (CurrentElem.SqlString != null)
                    SetSelect(new SelectEventArgs(CurrentElem.SqlString));
            }
        }

        private void SaveFocusedControl()
        {
            var form = FindForm() as VELVORAForm;
            savedFocusControl = form?.FocusedControl;
        }

        /// <summary>
        /// An unchecked CheckEdit does not get the focus back.
        /// </summary>
        private void RestoreFocusedControl()
        {
            var cb = savedFocusControl as CheckEdit;
            if (cb != null && cb.Checked == false)
                return;
            savedFocusControl?.Focus();
        }

        private void SaveGridPosition()
        {
            SaveDataGridPosition();
            SaveGridControlPosition();
        }

        private void SaveDataGridPosition()
        {
            DataGrid dg = savedFocusControl as DataGrid;
            if (dg != null)
                savedCurrentCell = dg.CurrentCell;
        }

        private void SaveGridControlPosition()
        {
            var dg = savedFocusControl as DevExpress.XtraGrid.GridControl;
            if (dg != null && dg.DataSource != null)
            {
                var view = dg?.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view != null)
                    focusedRowHandle = view.FocusedRowHandle;
            }
        }

        private void RestoreGridPosition()
        {
            RestoreDataGridPosition();
            RestoreGridControlPosition();
        }

        private void RestoreDataGridPosition()
        {
            DataGrid dg = savedFocusControl as DataGrid;
            if (dg != null && savedCurrentCell != null)
                dg.CurrentCell = (DataGridCell)savedCurrentCell;
        }

        /// <summary>
        /// The saved row handle is applied through Invoke on the grid's UI thread.
        /// </summary>
        private void RestoreGridControlPosition()
        {
            var gridControl = savedFocusControl as DevExpress.XtraGrid.GridControl;
            if (gridControl != null && focusedRowHandle != null)
                gridControl.Invoke(new Action(() =>
                    (gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).FocusedRowHandle = (int)focusedRowHandle));
        }

        public void OnSelected(object sender, SelectEventArgs e)
        {
            OnSelectedForm(sender, e);
        }

        public FormDetail OnSelected(SelectEventArgs e)
        {
            return OnSelectedForm(this, e);
        }

        /// <summary>
        /// Selected subscribers take precedence and the detail form for the type is looked up
        /// afterwards; otherwise the hosting detail form's controller handles it, and without one
        /// an MDI form for the element is opened.
        /// </summary>
        public FormDetail OnSelectedForm(object sender, SelectEventArgs e)
        {
            if (Selected != null)
            {
                Selected(sender, e);
                return GEObüroMain.gbform.FindFormDetail(e.ElementTyp, true);
            }

            var fd = FormDetail; if (fd != null)
            {
                fd.ObjektController.OnSelected(sender, e);
                return fd;
            }
            else
                return GEObüroMain.gbform.ShowMdiForm(e.ElementTyp, e.ElementId);
        }

        public void OnVorigerNächster(bool rückwärts)
        {
            Logger.LogAction(getTitel(), p => { p.Method = "PrevNext"; });
            OnPrevNext(rückwärts);
        }

        /// <summary>
        /// Moves to the previous or next element through the hosting form's navigator; without one
        /// nothing happens.
        /// </summary>
        protected virtual void OnPrevNext(bool rückwärts)
        {
            var navigator = FormDetail?.NavigatorManager;
            if (rückwärts)
            {
                if (navigator != null)
                {
                    navigator.NavigateToPrevious();
                    return;
                }
            }
            else if (navigator != null)
            {
                navigator.NavigateToNext();
                return;
            }
        }

        public void OnSaved()
        {
            UpdateNavigator();
            Saved?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void UpdateNavigator()
        {
            MarkForLookUpEditReload();
        }

        /// <summary>
        /// Stores a load timestamp under the given name or the control's class name.
        /// </summary>
        protected void MarkForLookUpEditReload(string name = null)
        {
            DataLoadTimestamp.SetTimestamp(name ?? GetTypeName());
        }

        /// <summary>
        /// The static Loaded event fires before this instance's DataLoaded.
        /// </summary>
        public void OnLoaded(SelectEventArgs e)
        {
            Loaded?.Invoke(this, e);
            DataLoaded?.Invoke(this, e);
        }

        public bool OnSpeichern()
        {
            return Speichern(true);
        }

        public virtual bool? IsSpeichernd()
        {
            return null;
        }

        /// <summary>
        /// Speichert den Inhalt der Datenquelle.
        /// Die Datenquelle wird geprüft.
        /// </summary>
        /// <returns>false, wenn die Prüfung fehlgeschlagen ist, sonst true</returns>
        public bool Speichern(bool reloadAfterSave)
        {
            HasChanges(); // wegen currentElement
            // Validate failing or CheckAll finding a problem stops saving before anything is
            // written and the method returns false.
            bool abortMessage = !Validate();
            if (!abortMessage)
                abortMessage = CheckAll();
            if (abortMessage)
                return false;
            else
            {
                try
                {
                    SaveFocusedControl();
                    SaveGridPosition();
                    SaveChanges();
                    // Reloads only when the save left no row errors and nothing pending.
                    if (reloadAfterSave && !HasErrors() && !HasChanges())
                        ReloadAfterSave();
                    OnSaved();
                    RestoreGridPosition();
                    RestoreFocusedControl();
                }
                catch (DBConcurrencyException ex)
                {
                    abortMessage = true;
                    var message =
                        ml.ml_string(2242,
                            "Ein Wert wurde zwischenzeitlich geändert. Der Datensatz wird aktualisiert.");
                    LogWriter.Debug(Logger, this, message, ex, nameof(Speichern));
                    ErrorMessage(message);
                    if (ds != null)
                        ds.RejectChanges();
                    Requery();
                }
                catch (DataBaseException ex)
                {
                    abortMessage = true;
                    Control c = ex.Sender as Control;
                    LogWriter.Debug(Logger, this, ex.Message, ex, nameof(Speichern));
                    ErrorMessage(ex.Message);
                    // Seite mit fehlerhafter Eingabe selektieren
                    for (; c != null && !(c.Parent is TabPage); c = c.Parent) ;
                    if (c != null)
                    {
                        TabPage tp = c.Parent as TabPage;
                        ((TabControl)tp.Parent).SelectedTab = tp;
                    }
                }
                catch (OleDbException ex)
                {
                    abortMessage = true;
                    // For a unique-key violation with this error code, the constraint name is cut
                    // from between the first pair of single quotes, or double quotes when no
                    // single-quoted pair exists, e.g. 'UQ_GBAdresse_Kundennummer' gives that name.
                    if (ex.ErrorCode == -2147217873
                        && ex.Message.IndexOf("UNIQUE") >= 0)
                    {
                        string s = ex.Message;
                        int start = s.IndexOf("'") + 1;
                        int end = s.IndexOf("'", start);
                        if (end < start)
                        {
                            start = s.IndexOf("\"") + 1;
                            end = s.IndexOf("\"", start);
                        }
                        s = s.Substring(start, end - start);
                        string spalte = "unbekannt";
                        // Looks up the column of the constraint name among foreign, unique and
                        // primary key constraints of the database.
                        OleDbCommand constraintCommand = DbConnector.CreateCommand(@"SELECT COLUMN_NAME FROM (SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, c_obj.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, CASE col.colid WHEN ref.fkey1 THEN 1 WHEN ref.fkey2 THEN 2 WHEN ref.fkey3 THEN 3 WHEN ref.fkey4 THEN 4 WHEN ref.fkey5 THEN 5 WHEN ref.fkey6 THEN 6 WHEN ref.fkey7 THEN 7 WHEN ref.fkey8 THEN 8 WHEN ref.fkey9 THEN 9 WHEN ref.fkey10 THEN 10 WHEN ref.fkey11 THEN 11 WHEN ref.fkey12 THEN 12 WHEN ref.fkey13 THEN 13 WHEN ref.fkey14 THEN 14 WHEN ref.fkey15 THEN 15 WHEN ref.fkey16 THEN 16 END AS ORDINAL_POSITION FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, sysreferences ref WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('F ') AND t_obj.id = c_obj.parent_obj AND t_obj.id = col.id AND col.colid IN (ref.fkey1, ref.fkey2, ref.fkey3, ref.fkey4, ref.fkey5, ref.fkey6, ref.fkey7, ref.fkey8, ref.fkey9, ref.fkey10, ref.fkey11, ref.fkey12, ref.fkey13, ref.fkey14, ref.fkey15, ref.fkey16) AND c_obj.id = ref.constid UNION SELECT db_name() AS CONSTRAINT_CATALOG, user_name(c_obj.uid) AS CONSTRAINT_SCHEMA, i.name AS CONSTRAINT_NAME, db_name() AS TABLE_CATALOG, user_name(t_obj.uid) AS TABLE_SCHEMA, t_obj.name AS TABLE_NAME, col.name AS COLUMN_NAME, v.number AS ORDINAL_POSITION FROM sysobjects c_obj, sysobjects t_obj, syscolumns col, master.dbo.spt_values v, sysindexes i WHERE permissions(t_obj.id) != 0 AND c_obj.xtype IN ('UQ', 'PK') AND t_obj.id = c_obj.parent_obj AND t_obj.xtype = 'U' AND t_obj.id = col.id AND col.name = index_col('[' + user_name(t_obj.uid) + '].[' + t_obj.name + ']', i.indid, v.number) AND t_obj.id = i.id AND c_obj.name = i.name AND v.number > 0 AND v.number <= i.keycnt AND v.type = 'P') a WHERE a.CONSTRAINT_NAME = ?");
                        constraintCommand.Parameters.AddWithValue("?", s);
                        using (OleDbDataReader dr = constraintCommand.ExecuteReader())//gibt den Column Namen des Schlüssel-Feldes
                        {
                            if (dr.Read())
                                spalte = dr[0].ToString().Replace("#", "").Replace("_", "");
                        }
                        var message = $"Der eingegebene Wert (Feld: {spalte}) wird bereits verwendet und muss eindeutig sein. Bitte ändern Sie Ihre Eingabe.";
                        LogWriter.Debug(Logger, this, message, ex, nameof(Speichern));
                        ErrorMessage(message);
                    }
                    else
                    {
                        LogWriter.Debug(Logger, this, ex.Message, ex, nameof(Speichern));
                        ErrorMessage(ex.Message);
                    }
                }
                catch (ApplicationException ex)
                {
                    abortMessage = true;
                    // Lists the messages of the whole inner-exception chain one per line, the
                    // innermost last.
                    var sb = new StringBuilder();
                    Exception e = ex;
                    while (e.InnerException != null)
                    {
                        sb.AppendLine(e.Message);
                        e = e.InnerException;
                    }
                    sb.Append(e.Message);
                    var message = sb.ToString();
                    LogWriter.Debug(Logger, this, message, e, nameof(Speichern));
                    ErrorMessage(message);
                }
            }
            // Exceptions of other types are not caught here and reach the caller.
            return !abortMessage;
        }

        protected virtual void ReloadAfterSave()
        {
            Requery();
        }

        public virtual bool HasErrors()
        {
            return hasErrors();
        }

        /// <summary>
        /// An edit that cannot be ended counts as an error; otherwise the table behind the current
        /// item, reached via DataRowView or IDataRow, reports its row errors.
        /// </summary>
        private bool hasErrors()
        {
            if (!ExistBindingManager())
                return false;

            try
            {
                EndCurrentEdit();
            }
            catch (Exception)
            {
                return true;
            }

            var dataRowView = _bm.Current as DataRowView;
            if (dataRowView != null)
                return dataRowView.DataView.Table.HasErrors;
            var dataRow = _bm.Current as IDataRow;
            return dataRow != null ? dataRow.Row.Table.HasErrors : false;
        }

        /// <summary>
        /// Returns true when ending the edit failed with a null or constraint violation, after
        /// showing a message; false means no problem.
        /// </summary>
        public virtual bool CheckAll()
        {
            try
            {
                EndCurrentEdit();
            }
            catch (NoNullAllowedException ex)
            {
                ErrorMessage(checkAllExceptionMeldung(ex));
                return true;
            }
            catch (ConstraintException ex)
            {
                ErrorMessage(checkAllExceptionMeldung(ex));
                return true;
            }
            return false;
        }

        protected virtual string checkAllExceptionMeldung(Exception ex)
        {
            var nonNullEx = ex as NoNullAllowedException;
            if (nonNullEx != null)
            {
                return nonNullEx.GetUserMessageForField(MapFieldNameToDisplayName);
            }

            return ex.ToString();
        }

        /// <summary>
        /// Keeps the text after the last '#', e.g. "#Auftrag#Hauptauftrag" gives "Hauptauftrag";
        /// without '#' the name stays whole.
        /// </summary>
        protected string MapFieldNameToDisplayName(string spalte)
        {
            //für die Fehlermeldung den Spaltenalias entfernen
            int ind = spalte.LastIndexOf("#");
            return spalte.Substring(ind + 1);
        }

        /// <summary>
        /// Returns true and shows a message when the control is empty; other control types never
        /// count as empty.
        /// </summary>
        protected bool CheckNotEmpty(Control c)
        {
            bool empty = false;
            if (c is TextBox)
                empty = c.Text == string.Empty;
            else if (c is GBComboBox)
                empty = ((GBComboBox)c).SelectedValue == null;
            else if (c is GBDateTimePicker)
                empty = !(((GBDateTimePicker)c).Value is DateTime);

            if (empty)
                ErrorMessage(c, ml.ml_string(2244, "Feld darf nicht leer sein !"));

            return empty;
        }

        /// <summary>
        /// The caption is the control's name without a leading "Objekt", e.g. "ObjektAdresse" gives
        /// "Adresse".
        /// </summary>
        public void ErrorMessage(Exception e, string message = null)
        {
            string caption = GetCaption();
            var uc = CoreFactory.CreateUserCommunicator(this);
            if (message == null)
                uc.Error(caption, e);
            else
                uc.Error(caption, message, e);
        }

        public void ErrorMessage(string message)
        {
            ErrorMessage((Control)null, message);
        }

        /// <summary>
        /// Caption from the form title; the control is selected afterwards so the user can correct
        /// it.
        /// </summary>
        protected void ErrorMessage(Control c, string message)
        {
            string caption = GetFormCaption();
            ShowErrorMessage(this, message, caption);
            if (c != null) c.Select();
        }

        public string GetCaption()
        {
            return GetCaption(this);
        }

        public string GetFormCaption()
        {
            Form f = FindForm();
            if (f != null) return f.Text;
            else return string.Empty;
        }

        public virtual void RegisterForNavigatorChange(Action action)
        {

        }

        protected string GetCaption(Control c)
        {
            if (c != null)
                return GetControlCaption(c);
            return GetFormCaption();
        }

        private static string GetControlCaption(Control c)
        {
            string name = c.Name;
            if (name.StartsWith(ObjektName))
                name = name.Substring(ObjektName.Length);
            return name;
        }

        /// <summary>
        /// Requires the parent to sit on a form, since the caption is the form's title.
        /// </summary>
        public static void ShowErrorMessage(Control parent, string message)
        {
            string caption = parent.FindForm().Text;
            ShowErrorMessage(parent, message, caption);
        }

        public static void ShowErrorMessage(Control parent, string message, string caption)
        {
            if (ShowErrorMessages)
                CoreFactory.CreateUserCommunicator(parent).Error(caption, message);
            else
                throw new Exception(message);
        }

        public void InfoMessage(string message)
        {
            string caption = string.Empty;
            Form f = FindForm();
            if (f != null) caption = f.Text;
            InfoMessage(this, message, caption);
        }

        private static void InfoMessage(Control parent, string message, string caption)
        {
            CoreFactory.CreateUserCommunicator(parent).Info(caption, message);
        }

        public bool ConfirmMessage(string message, bool yes = true)
        {
            return ConfirmMessage(null, message, yes);
        }

        /// <summary>
        /// Caption is the control's name or the form title; when the user declines, the control is
        /// selected.
        /// </summary>
        protected bool ConfirmMessage(Control c, string message, bool yes = true)
        {
            string caption;
            if (c != null) caption = c.Name; else caption = FindForm().Text;
            bool res = CoreFactory.CreateUserCommunicator(this).Question(caption, message, yes);
            if (!res && c != null) c.Select();
            return res;
        }

        /// <summary>
        /// Static variant with an explicit caption, used where no control instance exists.
        /// </summary>
        public static bool ConfirmMessage(string message, string caption)
        {
            return CoreFactory.CreateUserCommunicator(null).Question(caption, message, true);
        }

        public virtual IGBZugriffsrecht GetZugriffsrecht()
        {
            return GEObüroMain.getZugriffsRecht(Name, true);
        }

        public void setBearbeitenMenuRechte()
        {
            FormDetail.UpdateMenu();
        }

        public bool IsFloating()
        {
            var fd = FindForm() as FormDetail;
            if (fd == null) return false;
            return GEObüroMain.gbform.IsFloatMdiForm(fd).GetValueOrDefault();
        }

        /// <summary>
        /// Saves the positions, then lets the user save pending changes; declining or cancelling
        /// stops the refresh. Otherwise the element is reloaded and focus and grid position
        /// restored.
        /// </summary>
        public virtual void OnAktualisieren()
        {
            SaveFocusedControl();
            SaveGridPosition();
            if (!RaiseSaveChanges().GetValueOrDefault())
                return;

            Requery();

            RestoreGridPosition();
            RestoreFocusedControl();

            MarkForLookUpEditReload();
        }

        /// <summary>
        /// Returns the form's save result only when changes exist, otherwise true.
        /// </summary>
        protected bool? RaiseSaveChanges()
        {
            if (HasChanges())
            {
                return ((FormDetail)FindForm()).SaveChanges(true);
            }

            return true;
        }

        protected virtual string GetLöschenMessage()
        {
            string name = getElementName();
            string message = "Möchten Sie folgenden Eintrag löschen?\r\n\r\n" + name;
            return message;
        }

        protected virtual void afterDeleted()
        {
            Requery();
        }

        protected virtual bool BeforeLöschenTransaktion()
        {
            return true;
        }

        /// <summary>
        /// A pending edit is cancelled first. With a current row the user confirms (default answer
        /// no) and BeforeLöschenTransaktion agrees; an unsaved new element is then replaced by a
        /// fresh empty one instead of deleted. Without a current row a new row is added directly.
        /// </summary>
        public virtual void OnLöschen()
        {
            if (Bm != null)
            {
                // falls noch im mdiform.
                Bm.CancelCurrentEdit();
            }

            if (Bm == null || Bm.Position >= 0)
            {
                string message = this.GetLöschenMessage();
                if (ConfirmMessage(message, false) &&
                    this.BeforeLöschenTransaktion())
                {
                    if (IsNew())
                    {
                        Addnew();
                    }
                    else
                    {
                        DeleteCurrentElement();
                    }
                }
            }
            else
            {
                this.Addnew();
            }
        }

        /// <summary>
        /// True when the current element's ID is -1, the marker for a record not yet saved.
        /// </summary>
        private bool IsNew()
        {
            if (CurrentElem != null && CurrentElem.ElementId != null)
            {
                return CurrentElem.Id.GetValueOrDefault() == -1;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Element and name are captured before Delete resets the control. A successful delete is
        /// committed by LogDelete; a refused delete or an exception rolls back and shows the abort
        /// message.
        /// </summary>
        private void DeleteCurrentElement()
        {
            SelectEventArgs deletableElement = _currentelem;
            string elementName = getElementName();

            this.DbConnector.BeginTransaction();
            var deleted = false;
            try
            {
                deleted = this.Delete();
                if (deleted)
                {
                    var message = getDeleteMessage();
                    DelObjekt.LogDelete(this, true, message, deletableElement, elementName, this.DbConnector);
                    this.afterDeleted();
                    MarkForLookUpEditReload();
                }
            }
            catch (Exception ex)
            {
                this.ErrorMessage(ex.Message);
            }

            if (!deleted)
            {
                this.DbConnector.RollbackTransaction();
                this.ErrorMessage(ml.ml_string(2246, "Löschvorgang abgebrochen"));
            }
        }

        protected virtual string getDeleteMessage()
        {
            return null;
        }

        public void OnVerschmelzen()
        {
            Merge();
            MarkForLookUpEditReload();
        }

        /// <summary>
        /// Class name without its first two characters, e.g. GBAdresse gives "Adresse"; new and
        /// schema loads use it as element type.
        /// </summary>
        public virtual string Typ
        {
            get
            {
                if (Designer.DesignMode) return string.Empty;
                return GetType().Name.Substring(2);
            }
        }

        /// <summary>
        /// Loads the schema first when no binding manager exists, and clears isNeuProcessing even
        /// when BeforeNeu cancels with an exception.
        /// </summary>
        public void OnNeu()
        {
            if (!IsBindingInitialized())
                LoadDataSchemaForBinding();
            FormDetail f = FindForm() as FormDetail;
            try
            {
                isNeuProcessing = true;
                OnNeu(f);
            }
            finally
            {
                isNeuProcessing = false;
            }
        }

        /// <summary>
        /// Repeats the new-record cycle while BulkNewActive is set; without a form name nothing
        /// happens.
        /// </summary>
        private void OnNeu(VELVORA.GEObüro.Windows.Forms.FormDetail f)
        {
            if (f?.Name == null)
                return;
            do
            {
                BeforeNeu(f);
                LoadWithNewId();
                Addnew();
            } while (BulkNewActive);
        }

        protected virtual void LoadWithNewId()
        {
            NewBySetSelect();
        }

        /// <summary>
        /// Selects with ID -100, so the binding manager gets the table's columns before a new row
        /// is added.
        /// </summary>
        private void LoadDataSchemaForBinding()
        {
            //das dataset wird geholt, da bei dem set des Bindingmanagers eine Datenbankabfrage stattfindet und das BindingObjekt
            //bei neu anlegen ohne erfolgtem Einlesen keine Spalten hat.
            var selectEventArgs = new SelectEventArgs(Typ, -100);
            SetSelect(selectEventArgs);
        }

        protected void NewBySetSelect()
        {
            SelectEventArgs e = new SelectEventArgs(Typ, -1);
            SetSelect(e);
        }


        protected bool BulkNewActive { get; set; }

        [DefaultValue(null)]
        public string TrimbleAnalyticsGroupName { get; set; }

        /// <summary>
        /// Pending changes must be saved; when the form's save returns false the new record is
        /// cancelled by exception.
        /// </summary>
        protected virtual void BeforeNeu(FormDetail f)
        {
            if (HasChanges() && !f.SaveChanges(true))
                throw new OperationCanceledException();

            Reset();
        }

        protected virtual bool IsBindingInitialized()
        {
            return _bm != null;
        }

        /// <summary>
        /// Creates an element with ID -1 if none exists and makes the control editable before
        /// adding the row.
        /// </summary>
        protected virtual void Addnew()
        {
            if (_currentelem == null)
                _currentelem = CreateNewElement();
            ReadOnly = false; // Layout-Objekte werden nach OnNeu disabled (readOnly)
            _bm?.AddNew();
        }

        private SelectEventArgs CreateNewElement()
        {
            return new SelectEventArgs(Typ, -1);
        }

        public void OnAnsicht()
        {
            Logger.LogAction(getTitel(), p => { p.Method = "Voransicht"; });
            DoPrint(true);
        }

        public void OnDrucken()
        {
            Logger.LogAction(getTitel(), p => { p.Method = "Dokument erzeugen"; });
            DoPrint(false);
        }

        private const string DefaultVoransichtFileName = "voransicht.htm";
        protected Func<string> getVoransichtFileName = null;

        /// <summary>
        /// The delegate may supply a preview file name; without one "voransicht.htm" is used.
        /// </summary>
        private string GetVoransichtFileName()
        {
            return getVoransichtFileName?.Invoke() ?? DefaultVoransichtFileName;
        }

        /// <summary>
        /// Preview writes a fixed file in the temp folder; a document is named after the category
        /// for GBAuftrag and GBAdresse and after the title otherwise. The file is deleted when
        /// writing failed or returned false. A preview is opened by the shell; a document is
        /// registered as print job and, when that yields an ID, queued with DruckArt and
        /// SofortLöschen.
        /// </summary>
        protected virtual void DoPrint(bool voransicht)
        {
            string fn;
            if (voransicht)
            {
                string fileName = GetVoransichtFileName();
                fn = Path.Combine(GEObüroMain.TempVerzeichnis, fileName);
            }
            else
            {
                string name =
                    (this is GBAuftrag || this is GBAdresse ? getKategorieName() : getTitel());

                name = VELVORA.Core.IO.FileManager.GetValidFileNameFrom(name, "_");

                fn = Path.Combine(GEObüroMain.TempVerzeichnis ?? "",
                    name +
                    ".htm");
            }

            ReportWriter rp = new ReportWriter(fn);
            InitReport(rp);
            bool print = false;
            try
            {
                print = WriteReport(rp);
            }
            catch (VELVORA.Core.FailedException ex)
            {
                this.ErrorMessage(ex);
            }
            finally
            {
                // The writer is closed in every case before the file is deleted or used.
                rp.Close();
            }
            if (!print)
                File.Delete(fn);
            if (File.Exists(fn))
            {
                if (voransicht)
                {
                    Process.Start(fn);
                }
                else
                {
                    var form = (FormDetail)FindForm();
                    var drlBezugErmittler = new DruckBezugErmittler();
                    var auftrag = rp.Auftrag;
                    object auftragId = drlBezugErmittler.GetDrucklistenAuftragId(form, auftrag);
                    object adresseId = drlBezugErmittler.GetDrucklistenAdresseId(form);
                    var dobi = GEObüro.Dokumente.DokumentenManagement.Instance.AddAsPrintJob(fn, getTitel() + " erzeugt"); 
                    if (dobi.HasValue)
                        DruckManager.Instance.AddDruckAuftrag(dobi, DruckArt, auftragId, adresseId, null, false, SofortLöschen);
                }
            }
        }

        protected virtual void InitReport(ReportWriter rp)
        {
            rp.Titel = GetTitelText();
            rp.Init();
        }

        /// <summary>
        /// With the default format, title "Title", element "Element" and empty category give "Title
        /// Element " with a trailing space.
        /// </summary>
        protected string GetTitelText()
        {
            return string.Format(titelTextFormat, getTitel(), getElementName(), getKategorieName());
        }

        /// <summary>
        /// schreibt den Inhalt des reports 
        /// </summary>
        /// <returns>true, wenn erfolgreich</returns>
        public virtual bool WriteReport(ReportWriter rp)
        {
            // Uses Report when set, else the input-field report created in the constructor.
            return (Report ?? defaultReport).WriteReport(rp);
        }

        protected IReport Report;

        /// <summary>
        /// The non-short-circuit | evaluates both sides; a page break and header are written on
        /// every call but the first, unless breakonFirstPage forces one there too. The first-break
        /// flag is cleared either way.
        /// </summary>
        protected virtual void WriteOnPageBreak(ReportWriter rp, bool breakonFirstPage)
        {
            if (!rp.IsFirstBreak | breakonFirstPage)
            {
                rp.WritePageBreak();
                rp.writeKopf();
            }
            rp.IsFirstBreak = false;
        }

        public virtual string getTitel()
        {
            return FormDetail.Text;
        }

        public virtual string getKategorieName()
        {
            return "";
        }

        /// <summary>
        /// Empty when the form has no navigator.
        /// </summary>
        public virtual string getElementName()
        {
            var form = FormDetail;
            if (form?.NavigatorManager == null)
                return string.Empty;
            return form.NavigatorManager.Text;
        }

        public virtual bool OnKopieren()
        {
            return false;
        }

        public virtual bool OnEinfuegen()
        {
            return false;
        }

        /// <summary>
        /// Ctrl+C and Ctrl+V are consumed only when OnKopieren or OnEinfuegen return true;
        /// otherwise normal key processing continues.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (!Designer.DesignMode)
            {
                const int WM_KEYDOWN = 0x100;
                const int WM_SYSKEYDOWN = 0x104;
                if ((msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN))
                {
                    switch (keyData)
                    {
                        case (Keys)(Keys.C | Keys.Control):
                            LogWriter.Trace(Logger, this, "Strg + C erkannt", null, nameof(ProcessCmdKey));
                            if (OnKopieren())
                                return true;
                            break;
                        case (Keys)(Keys.V | Keys.Control):
                            LogWriter.Trace(Logger, this, "Strg + V erkannt", null, nameof(ProcessCmdKey));
                            if (OnEinfuegen())
                                return true;
                            break;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Opens the element selected in the combo; a value that is no int opens ID "-1", i.e. a
        /// new element.
        /// </summary>
        protected void Combo_Click(object sender, EventArgs e)
        {
            GBComboBox cb = sender as GBComboBox;
            if (cb != null && cb.AllowDoubleClickOpen)
            {
                string elemID;
                if (cb.SelectedValue is int)
                    elemID = cb.SelectedValue.ToString();
                else
                    elemID = "-1";
                OnSelected(new SelectEventArgs(cb.TableNameForEdit, elemID));
            }
        }
    }
}
