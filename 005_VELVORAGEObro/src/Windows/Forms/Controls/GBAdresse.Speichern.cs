/*
 * Provides the save, validation, delete and drag-and-drop logic of the address editor, which works
 * on the single address row `ds.Tables[0].Rows[0]` and the current element in `CurrentElem`.
 * `CheckAll` rejects incomplete input and asks about similar addresses or an existing Kurzname
 * before a save. `SaveChanges` then stamps user and time fields, can copy changed master-data
 * columns to sub-addresses inside a transaction, saves the contact data under the real address ID
 * and updates the word index and hourly rates. `Delete` is refused while sub-addresses exist, and
 * dropped files or Outlook items are turned into a Vorgang. `SetInfo` shows how many jobs and open
 * Vorgang records belong to the address.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Phone;
using VELVORA.GEOgraf;
using VELVORA.Terminkalender.Contracts;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog
    {
        /// <summary>
        /// Does nothing when no address row is loaded; otherwise each optional field group's toggle
        /// is switched on exactly when its column holds a value.
        /// </summary>
        public void SetVisibility()
        {
            DataRow dr = null;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The toggles change layout items, so updates are batched; the try/finally makes
                // sure EndUpdate runs even if a column lookup throws.
                layoutControl4.BeginUpdate();

                try
                {
                    dr = ds.Tables[0].Rows[0];
                    // The template selector only appears for an address that has not been saved
                    // yet, which has the element ID "-1".
                    SetVorlageVisible(_currentelem.ElementId == "-1");
                    checkButtonFirma.Checked = !dr.IsNull("Firma");
                    checkButtonAnrede.Checked = !dr.IsNull("Anrede");
                    // The second-person block opens if any one of its four columns is filled.
                    checkButtonPerson2.Checked = (!dr.IsNull("#PAnrede#PAnrede2") || !dr.IsNull("#Titel#Titel2") || !dr.IsNull("Vorname2") || !dr.IsNull("Nachname2"));
                    checkButtonAbteilung.Checked = !dr.IsNull("Abteilung");
                    checkButtonFunktion.Checked = !dr.IsNull("#Funktion");
                    checkButtonLand.Checked = !dr.IsNull("#Land");
                    checkButtonPostfach.Checked = !dr.IsNull("Postfach");

                    GBZugriffsrecht ztr = GEObüroMain.getZugriffsRecht("Adresse_Vorgang", true);
                    // A null Anonym value counts as false through GetValueOrDefault. The Vorgang
                    // tab is hidden for anonymised addresses and for users without the right to
                    // open Adresse_Vorgang.
                    tab.TabPages.FindByName("Vorgang").Visibility = ((dr["Anonym"] as bool?).GetValueOrDefault() || !ztr.Aufrufen.Erlaubt ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always);
                }
                finally
                {
                    layoutControl4.EndUpdate();
                }
            }
        }

        private void GBAdresse_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            DataColumn dc = e.Column;
            // Matching is by case-sensitive substring, so Vorname, Nachname, Kurzname, Anrede,
            // #PAnrede, #Titel and Firma all trigger a recalculation, while "Name1" does not.
            if (dc.ColumnName.Contains("name") || dc.ColumnName.Contains("rede") || dc.ColumnName.Contains("itel") || dc.ColumnName.Contains("irma"))
            {
                setBriefanrede();
            }
        }
        /// <summary>
        /// Only the grey hint text of the salutation field is set, never its value; CheckAll later
        /// clears a typed text that equals this hint.
        /// </summary>
        private void setBriefanrede()
        {
            // Position -1 means the binding manager has no current row, so a generic hint is shown
            // instead of a computed salutation.
            if (Bm.Position == -1)
            {
                memoEditBriefanrede.Properties.NullValuePrompt = ml.ml_string(1966, "Wird automatisch ausgefüllt");
            }
            else
            {
                DataRowView dv = Bm.Current as DataRowView;
                if (null != dv && ds != null && ds.Tables.Count > 0)
                {
                    // The salutation is computed from the whole current row view by the configured
                    // salutation definitions.
                    memoEditBriefanrede.Properties.NullValuePrompt = GEObüroMain.GBEinstellungen.BriefanredenDef.GetAnrede(dv);
                }
            }
        }
        protected override string getDeleteMessage()
        {
            return "AdressID " + löschId + " wurde gelöscht";
        }
        /// <summary>
        /// Archiviert stays enabled even in read-only mode, which matches the read-only branch of
        /// SaveChanges that only handles un-archiving. Anonymising needs both the save and the
        /// delete right.
        /// </summary>
        private void setReadOnly()
        {
            propertyGridControlXRechnung.Enabled = !ReadOnly;
            gridViewKontaktdaten.OptionsBehavior.Editable = !ReadOnly;
            btnPLZCheck.Enabled = !ReadOnly;
            btnPostfachPLZ.Enabled = btnPLZCheck.Enabled;
            dauernd.Enabled = btnPLZCheck.Enabled;
            Archiviert.Enabled = true;
            AdresseUserdaten.ReadOnly = ReadOnly;
            simpleButtonAnonymisieren.Enabled = zugriffsrechtAdresse.Speichern.Erlaubt && zugriffsrechtAdresse.Löschen.Erlaubt && !ReadOnly;
        }

        protected override void Addnew()
        {
            // Switches to the first tab before the base class creates the new row.
            tab.SelectedTabPageIndex = 0;

            base.Addnew();
            // useClipBoard is set back to true after this check, so turning it off suppresses the
            // clipboard offer for one new address only.
            if (useClipBoard)
            {
                object rw = GetAdressDataFromClipboard();
                if (rw != null)
                {
                    if (ConfirmMessage(ml.ml_string(1920, "Sollen die Daten der Zwischenablage verwendet werden?"), true))
                    {
                        ImportAdressData(rw);
                    }
                }
            }
            useClipBoard = true;
            editorWrapperControlVorlage.Edit.EditValue = null;
            SetVorlageVisible(true);
            // Tabs that need a stored address ID are disabled, and the contact data is bound to
            // the placeholder ID -1 until SaveChanges assigns the real one.
            AdresseAdressliste.Enabled = false;
            SetKontaktdatenAdresseID(-1);
            AuftragAdresse.Enabled = false;
            AuftragGemarkung.Enabled = false;
            Vorgang.Enabled = false;

            editorWrapperControlVorlage.Edit.Focus();

            // Runs after the new row exists, so the empty contact entries belong to the new
            // address.
            AddDefaultKontaktdaten();
        }

        /// <summary>
        /// Adds one empty contact entry per default type, using its index as sort order; the five
        /// standard types 0 to 4 give entries sorted 0 to 4.
        /// </summary>
        private void AddDefaultKontaktdaten()
        {
            int[] defaultKontaktdatenTypen = GetDefaultKontaktdatenTypen();
            for (int i = 0; i < defaultKontaktdatenTypen.Length; i++)
            {
                var kontaktdatenParameter = CreateEmptyKontaktdatenParameter(defaultKontaktdatenTypen[i], i);
                Command.Execute(kontaktdatenViewModel.AddKommunikationsDatenCommand, kontaktdatenParameter);
            }
        }

        private KontaktdatenParameter CreateEmptyKontaktdatenParameter(int typ, int sortierung)
        {
            return new KontaktdatenParameter((Kommunikationstyp)typ, string.Empty, string.Empty, sortierung);
        }

        private int[] GetDefaultKontaktdatenTypen()
        {
            // A missing or empty configured list falls back to the standard types.
            if (HasDefaultKontaktdatenTypen() == false)
            {
                return CreateStandardKontaktdatenTypen();
            }
            return defaultKontaktdatenTypen;
        }

        private int[] CreateStandardKontaktdatenTypen()
        {
            return new int[] { 0, 1, 2, 3, 4 };
        }

        private bool HasDefaultKontaktdatenTypen()
        {
            return defaultKontaktdatenTypen != null && defaultKontaktdatenTypen.Length > 0;
        }

        protected override bool Delete()
        {
            bool ret = false;

            // An address with sub-addresses cannot be deleted, so the tree never keeps children
            // that point to a removed parent.
            if (adressTree.GetSubIDs().Length != 0)
            {
                ErrorMessage(ml.ml_string(1921, "Bitte löschen Sie zunächst die Unteradressen zu dieser Adresse!"));
                return false;
            }

            {
                // The parent ID and element data are read before base.Delete, because the row is
                // marked deleted afterwards.
                object oid = ds.Tables[0].Rows[0]["#Adresse#übergeordnet"];
                string typ = CurrentElem.ElementTyp;
                string id = CurrentElem.ElementId;
                ret = base.Delete();
                if (ret)
                {
                    // The tree change is saved and the transaction committed only after a
                    // successful base delete.
                    adressTree.SaveChanges();
                    DbConnector.CommitTransaction();
                    // If the deleted address was set as the office address, that setting is
                    // cleared and saved so it does not point at a missing ID.
                    if (GEObüroMain.GBEinstellungen.Büroadresse != null && GEObüroMain.GBEinstellungen.Büroadresse.ToString() == id)
                    {
                        GEObüroMain.GBEinstellungen.Büroadresse = null;
                        GEObüroMain.GBEinstellungen.Save();
                    }
                    // After deleting a sub-address the editor moves to its parent; for a top-level
                    // address (DBNull parent) nothing is selected.
                    if (!(oid is DBNull))
                    {
                        SetSelect(new SelectEventArgs(typ, oid.ToString()));
                    }
                }
            }
            return ret;
        }

        protected override bool RowHasChanges(DataRow r, int i)
        {
            // A personal salutation without a surname does not count as a change, matching
            // SaveChanges, which clears it in that case.
            if (r.Table.Columns[i].ColumnName == "#PAnrede" && r.IsNull("Nachname"))
            {
                return false;
            }
            return base.RowHasChanges(r, i);
        }
        /// <summary>
        /// Order matters: field clean-up and stamping, optional copy to sub-addresses, then the row
        /// save, then contact data, base save, word list and hourly rates; a cancel from the
        /// sub-address step skips all saving.
        /// </summary>
        public override void SaveChanges()
        {
            StundensatzManager stundensatzManager = new StundensatzManager(DbConnector);
            AdressDataManager adressDataManager = new AdressDataManager();
            DataRow dr = ds.Tables[0].Rows[0];
            // gemerkt, falls Unteradressen geändert werden
            object[] rw = dr.ItemArray;
            // The state on entry is kept because the later saveChanges call can change RowState,
            // and isNewAdress must still say whether the row was added.
            DataRowState state = dr.RowState;

            if (dr.RowState != DataRowState.Deleted)
            {
                if (!ReadOnly)
                {
                    // ein zusätzlicher Zeilenumbruch im Firmenfeld störte 
                    // bei der Listensortierung
                    string firma = dr["Firma"] as string;
                    if (firma != null)
                    {
                        // Trim removes surrounding whitespace, and the loop then strips any
                        // trailing NewLine sequences that are left.
                        firma = firma.Trim();
                        while (firma.EndsWith(Environment.NewLine))
                        {
                            firma = firma.Remove(firma.Length - Environment.NewLine.Length);
                        }
                        dr["Firma"] = firma;
                    }
                    if (dr.IsNull("Nachname"))
                    {
                        dr["#Panrede"] = DBNull.Value;
                    }
                    // Seconds are dropped, so a save at 14:37:52 stores 14:37:00 in every date
                    // written below.
                    DateTime time = new DateTime(
                        DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
                    // A checked Archiviert box sets the archive date instead of the changed-by and
                    // changed-at stamps.
                    if (Archiviert.CheckState == CheckState.Checked)
                    {
                        dr["Datum_archiviert"] = time;
                    }
                    else
                    {
                        dr["#Benutzer_#geändert"] = GBForm.UserID;
                        dr["Datum_geändert"] = time;
                    }
                    // Creator and creation time are written only for new rows, in addition to the
                    // stamps above.
                    if (dr.RowState == DataRowState.Added)
                    {
                        dr["#Benutzer_#angelegt"] = GBForm.UserID;
                        dr["Datum_angelegt"] = time;
                    }
                    // Bankverbindung aus den Basiszahlen errechnen
                    if (dr["#Konto"] is DBNull)
                    {
                        // Called only while #Konto is still empty, so an existing value is never
                        // overwritten.
                        konvertierung.SetKonto(dr);
                    }
                }
                else
                {
                    // In read-only mode the only allowed edit is un-archiving. The column's
                    // ReadOnly flag is lifted first so the archive date can be cleared.
                    if (Archiviert.CheckState != CheckState.Checked)
                    {
                        dr.Table.Columns["Datum_archiviert"].ReadOnly = false;
                        dr["Datum_archiviert"] = DBNull.Value;
                    }
                }
            }

            // Returns true when the user cancels the sub-address question or copying fails, and in
            // that case nothing below is saved.
            bool cancel = SetStammdatenToUnteradressen(dr, adressDataManager);

            if (!cancel)
            {
                bool isNewAdress = state == DataRowState.Added;
                saveChanges();
                // `neu` is a detached copy of the row's values from before saving; it feeds the
                // word list and hourly-rate update after the live row has been saved.
                DataRow neu = ds.Tables[0].NewRow();
                neu.ItemArray = rw;
                // The ID is read back from the saved row, because a new address only has its real
                // ID after saveChanges.
                int dsTablesRowsID = (int)ds.Tables[0].Rows[0]["ID"];
                if (isNewAdress)
                {
                    // For a new address the real ID goes into AddedId, the copy and the user data,
                    // and `_currentelem` is re-created so the editor no longer treats the address
                    // as unsaved ("-1").
                    AddedId = dsTablesRowsID;
                    neu["ID"] = AddedId;
                    AdresseUserdaten.SetID(AddedId.Value);
                    _currentelem = new SelectEventArgs(CurrentElem.ElementTyp, dsTablesRowsID);
                }
                else
                {
                    AddedId = null;
                }

                // Contact data is saved only after the address ID is known, so new entries are
                // stored under the real ID instead of -1.
                SetKontaktdatenAdresseID(dsTablesRowsID);
                Command.Execute(kontaktdatenViewModel.SaveCommand, null);

                // Name1 is cleared only when the table has that column and it is writable.
                if (dr.Table.Columns.Contains("Name1") && !dr.Table.Columns["Name1"].ReadOnly)
                    dr["Name1"] = DBNull.Value;

                base.SaveChanges();
                adressDataManager.SetAdressWortListe(neu, isNewAdress);
                // The cast assumes an int ID, which is set for both new and existing addresses
                // above.
                stundensatzManager.UpdateStundensätzeFor((int)neu["ID"]);
            }
        }

        /// <summary>
        /// Holds the ID given to the last newly saved address and is null after saving an existing
        /// one.
        /// </summary>
        public int? AddedId { get; set; }

        /// <summary>
        /// Returns true to cancel the save. Master-data columns are compared only for rows with an
        /// original version, but changes to user data or contact data also lead to the sub-address
        /// question.
        /// </summary>
        private bool SetStammdatenToUnteradressen(DataRow adressRow, AdressDataManager adressDataManager)
        {
            DataSet ds;
            OleDbDataAdapter da = null;
            bool cancel = false;

            // These columns count as master data that sub-addresses may share with their parent;
            // only they are compared and copied.
            string[] adressColNames = new string[]
            { "Anrede", "Firma", "Abteilung",
                "Strasse", "Hausnr",
                "PLZ", "Ort", "#Land", "#Bundesland",
                "Postfach", "PostfachPLZ", "PostfachOrt",
                "Datum_archiviert", "Archiviert", "dauernd",
                "LeitwegId","GlobaleNummer", "KennungVerkäufer", "UstIdNr", "Steuernummer", "XRechnungAusgabeFormat", "Zahlungsart", "SkontoProzent", "SkontoTage", "Zahlungsbedingungen"
                , "Kontoinhaber"
                , "Adresszusatz"
            };
            bool stammdatenChanged = false;
            if (adressRow.HasVersion(DataRowVersion.Original))
            {
                foreach (string name in adressColNames)
                {
                    // Equals on the boxed values also treats two DBNull values as equal, so
                    // clearing an already empty field is not a change.
                    if (!adressRow[name, DataRowVersion.Original].Equals(adressRow[name, DataRowVersion.Current]))
                    {
                        stammdatenChanged = true;
                        break;
                    }
                }
            }
            // ist mindestens eine (klein)Firmendaten verändert worden?
            if (stammdatenChanged || AdresseUserdaten.HasChanges() || kontaktdatenViewModel.HasChanges)
            {
                int[] subIDs = adressTree.GetSubIDs();

                // gibt es untergeordnete Adressen?
                if (subIDs.Length != 0)
                {
                    // side effect Veränderungen werden übernommen
                    DialogResult res = MessageBox.Show(this,
                        ml.ml_string(1924, "Auch für identische untergeordnete Adressdaten Änderungen vornehmen ?"),
                        ml.ml_string(1927, "Adresse bearbeiten"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                    // Yes copies the changes. No skips copying but lets the save go on. Cancel
                    // stops the save.
                    if (res == DialogResult.Yes)
                    {
                        try
                        {
                            // Sub-address rows, contact data and user data are written inside one
                            // transaction, committed only when all succeed and rolled back by the
                            // catch below.
                            DbConnector.BeginTransaction();
                            // Alle Adressen in denen eine derzeit übereinstimmende
                            // Variable vorkommt, suchen

                            StringBuilder myselect = new StringBuilder(500);
                            // Builds a list such as "ID in(3,7,9," and replaces the trailing comma
                            // with ')'; subIDs is known to be non-empty here.
                            myselect.Append("select * from GBAdresse where ID in(");
                            foreach (int adrid in subIDs)
                            {
                                myselect.Append(adrid);
                                myselect.Append(',');
                            }
                            myselect[myselect.Length - 1] = ')';

                            ds = new DataSet();
                            // The CommandBuilder gives the adapter the commands that da.Update
                            // needs to write the changed rows back.
                            da = DbConnector.CreateDataAdapter(myselect.ToString(),
                                adapter =>
                                    {
                                        // die neuen Daten auf die gefundenen Adressen
                                        // beziehen (UpdateCommand)
                                        new CommandBuilder(adapter, true, false);
                                        return;
                                    }, null, null);
                            da.Fill(ds);

                            {
                                // Collects each changed sub-address once, even if several of its
                                // columns were changed.
                                ArrayList changedRows = new ArrayList();

                                foreach (string name in adressColNames)
                                {
                                    object origVersion = adressRow[name, DataRowVersion.Original];
                                    object currentVersion = adressRow[name];
                                    // Änderung gefunden?
                                    if (!origVersion.Equals(currentVersion))
                                    {
                                        // Alle Adressen in denen eine derzeit übereinstimmende
                                        // Variable vorkommt, werden geändert

                                        foreach (DataRow rw in ds.Tables[0].Rows)
                                        {
                                            // Only values still equal to the parent's old value
                                            // are replaced. If Ort changes from "Bonn" to "Köln",
                                            // a sub-address with "Bonn" gets "Köln", while one
                                            // with "Berlin" keeps its own value.
                                            if (rw[name].Equals(origVersion))
                                            {
                                                rw[name] = currentVersion;
                                                if (!changedRows.Contains(rw))
                                                {
                                                    changedRows.Add(rw);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Only sub-addresses that actually received a value get the
                                // changed-by stamp and the current time.
                                foreach (DataRow rw in changedRows)
                                {
                                    rw["#Benutzer_#geändert"] = GBForm.UserID;
                                    rw["Datum_geändert"] = DateTime.Now;
                                }
                                da.Update(ds);
                                // Klein-Kontaktdaten übernehmen

                                Command.Execute(kontaktdatenViewModel.SaveToSubAdressesCommand, subIDs);
                                // Contact data and user data go to every sub-address in subIDs,
                                // not only to those whose master-data columns matched.
                                AdresseUserdaten.SaveToSubAdresses(subIDs);

                                DbConnector.CommitTransaction();

                                // The word index of the sub-addresses is rebuilt from their
                                // updated rows after the commit.
                                SetWortIndexForSubAddresses(adressDataManager, ds);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure in the block rolls back all sub-address changes and
                            // cancels the save of the main address too.
                            DbConnector.RollbackTransaction();
                            cancel = true;
                            ErrorMessage(string.Format(ml.ml_string(4196, "Während der Änderung der Unteradressen ist ein Fehler aufgetreten\n{0}"),
                                ex.Message));
                        }
                        finally
                        {
                            if (da != null)
                            {
                                da.Dispose();
                            }
                        }
                    }
                    if (res == DialogResult.Cancel)
                    {
                        cancel = true;
                    }
                }
            }

            return cancel;
        }

        private void SetWortIndexForSubAddresses(AdressDataManager adressDataManager, DataSet subItemsDataSet)
        {
            foreach (DataRow rw in subItemsDataSet.Tables[0].Rows)
            {
                adressDataManager.SetAdressWortListe(rw, false);
            }
        }

        /// <summary>
        /// Unsaved contact data counts as a change even when the address row itself is unchanged.
        /// </summary>
        public override bool HasChanges()
        {
            return base.HasChanges() || kontaktdatenViewModel.HasChanges;
        }

        public override void RejectChanges()
        {
            // Contact data is discarded together with the row changes, so both stay in step.
            kontaktdatenViewModel.Controller.Repository.RejectChanges();
            base.RejectChanges();
        }

        /// <summary>
        /// A true result marks the input as rejected and stops the save; in read-only mode nothing
        /// is checked and false is returned.
        /// </summary>
        public override bool CheckAll()
        {
            // A salutation typed exactly like the computed hint is cleared, so it is not stored as
            // a fixed text.
            if (memoEditBriefanrede.Properties.NullValuePrompt == memoEditBriefanrede.Text)
                memoEditBriefanrede.Text = null;

            bool ret = false;
            // nur die Zusatzinfos für Undos ist readonly
            if (!ReadOnly)
            {
                ret = true;
                // The empty PLZ/Ort check comes before the base checks; if it fails, its message
                // is shown and the base checks are skipped.
                string eingabeErrorMessage = GetEingabeErrorMessage();
                if (eingabeErrorMessage == string.Empty)
                {
                    ret = base.CheckAll();
                }
                else
                {
                    MessageBox.Show(this, eingabeErrorMessage, ml.ml_string(2210, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                if (!ret)
                {
                    // If only the second person is filled, its four values move to the first
                    // person and the second-person fields are cleared. For example, just Vorname2
                    // "Eva" and Nachname2 "Roth" become Vorname and Nachname.
                    DataRow dr = ds.Tables[0].Rows[0];
                    // wenn ein Text eingegeben wird, und die vorderen Felder aber leer sind so erfolgt der Zwangseintrag "nach vorne"
                    // für Vor- und Nachname trifft die Bedingung meist aber nicht mehr zu
                    if (dr.IsNull("#PAnrede") && dr.IsNull("#Titel") && dr.IsNull("Vorname") && dr.IsNull("Nachname"))
                    {
                        dr["#PAnrede"] = dr["#PAnrede#PAnrede2"];
                        dr["#Titel"] = dr["#Titel#Titel2"];
                        dr["Vorname"] = dr["Vorname2"];
                        dr["Nachname"] = dr["Nachname2"];

                        dr["#PAnrede#PAnrede2"] = DBNull.Value;
                        dr["#Titel#Titel2"] = DBNull.Value;
                        dr["Vorname2"] = DBNull.Value;
                        dr["Nachname2"] = DBNull.Value;
                    }

                    // An address needs a surname or a company; with neither, the result of the
                    // surname editor check is returned at once. With a surname present, a true
                    // result from the check on the personal salutation editor rejects the input.
                    if (dr.IsNull("Nachname") && dr.IsNull("Firma"))
                    {
                        return CheckNotEmpty(this.buttonEditNachname);
                    }
                    else if (!dr.IsNull("Nachname") && CheckNotEmpty(this.editorWrapperControlPAnrede.Edit))
                    {
                        return true;
                    }
                    else if (!dr.IsNull("Nachname2") && CheckNotEmpty(this.editorWrapperControlPAnrede2.Edit))
                    {
                        return true;
                    }
                }
                // Similar addresses are searched only for an address that has not been saved yet.
                if (!ret && CurrentElem != null && CurrentElem.ElementId == "-1")
                {
                    // es wird bereits hier geprüft, ob es eine 
                    // exakt gleiche Adresse gibt. Gibt es doppelte 
                    // und wird die neue abgebrochen, so erfolgt 
                    // direkt die Suche nach der alten, gefundenen
                    // Adresse
                    if (checkDoppelteAdressen())
                    {
                        ret = true;
                    }
                }
                if (!ret)
                {
                    // checkKurzNamen runs only when no earlier check rejected the input.
                    if (checkKurzNamen())
                    {
                        ret = true;
                    }
                }

                if (!ret)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    // Empty strings in the main name and company fields are turned into DBNull
                    // before saving.
                    setNull(dr);
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns an empty string when both fields are filled. PLZ is checked first, so only one
        /// message appears when both are empty.
        /// </summary>
        private string GetEingabeErrorMessage()
        {
            string res = string.Empty;
            if (textEditPlz.Text == string.Empty)
                res = "Feld 'PLZ' darf nicht leer sein.";
            else if (textEditOrt.Text == string.Empty)
                res = "Feld 'Ort' darf nicht leer sein.";

            return res;
        }
        // keine Leerzeichen als Eintrag
        private static void setNull(DataRow dr)
        {
            setNull(dr, "Anrede");
            setNull(dr, "Vorname");
            setNull(dr, "Nachname");
            setNull(dr, "Vorname2");
            setNull(dr, "Nachname2");
            setNull(dr, "Firma");
            setNull(dr, "Abteilung");
        }
        /// <summary>
        /// Only an exactly empty string becomes DBNull; whitespace-only values are kept.
        /// </summary>
        private static void setNull(DataRow dr, string name)
        {
            if (string.Empty.Equals(dr[name]))
            {
                dr[name] = DBNull.Value;
            }
        }

        protected override void Merge()
        {
            // Parent addresses of this address are excluded as merge candidates before the base
            // merge runs.
            excludedMergeIDs = adressTree.GetSuperIDs();
            base.Merge();
        }

        /// <summary>
        /// Lets a control accept dropped files and virtual file items, which the two handlers below
        /// turn into a Vorgang.
        /// </summary>
        private void aktiviereFileCopyDragDrop(Control control)
        {
            control.AllowDrop = true;
            control.DragEnter += new DragEventHandler(FileCopy_DragEnter);
            control.DragDrop += new DragEventHandler(FileCopy_DragDrop);
        }

        private void FileCopy_DragEnter(object sender, DragEventArgs e)
        {
            // Ordinary file drops and FileGroupDescriptor items are accepted; every other drop
            // keeps the default effect and is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
                return;
            }

            // Outlook Mail

            if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Gets a local file path from the drop and passes it, with any mail details, to
        /// GEObüroMain.SetzeVorgang. Only the first file of a multi-file drop is used.
        /// </summary>
        private void FileCopy_DragDrop(object sender, DragEventArgs e)
        {
            string path = null;
            string mail = null;
            string mailpath = null;
            EmailInfo emailInfo = null;
            bool mailIsUnread = false;
            DateTime mailDate = DateTime.MinValue;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                string[] p = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (p.Length > 0)
                {
                    path = p[0];
                }
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                StringBuilder fileName;
                string name;
                using (Stream theStream = (Stream)e.Data.GetData("FileGroupDescriptor"))
                {

                    byte[] fileGroupDescriptor = new byte[512];
                    // Reads the first 512 bytes of the descriptor and builds the file name from
                    // fixed offset 76 up to the first zero byte, one char per byte.
                    theStream.Read(fileGroupDescriptor, 0, 512);
                    fileName = new StringBuilder("");
                    for (int i = 76; fileGroupDescriptor[i] != 0; i++)
                    {
                        fileName.Append(Convert.ToChar(fileGroupDescriptor[i]));
                    }
                }

                // The item is written under its own name in the user's temp folder.
                name = Path.GetTempPath() + fileName.ToString();

                using (MemoryStream ms = (MemoryStream)e.Data.GetData("FileContents", true))
                {
                    // With FileContents present the bytes are written to the temp file. Without
                    // it, and only when the BSOUT module is licensed, the selected Outlook item is
                    // saved and the mail details are returned.
                    if (ms != null)
                    {
                        byte[] b = new byte[ms.Length];
                        ms.Position = 0;
                        ms.Read(b, 0, (int)ms.Length);
                        using (FileStream fs = new FileStream(name, FileMode.Create))
                        {
                            fs.Write(b, 0, b.Length);
                        }
                    }
                    else
                    {
                        if (GEObüroMain.LizenzManager.Module.BSOUT)
                        {
                            name = new OutlookMailManager().SaveSelectedItem(name, out mail, out mailpath, out emailInfo, out mailIsUnread, out mailDate);
                        }
                    }
                }
                // Only a file that now exists becomes the path; otherwise an error is shown and
                // path stays null.
                if (File.Exists(name))
                {
                    path = name;
                }
                else
                {
                    GBControl.ShowErrorMessage(this, string.Format(ml.ml_string(1970, "Die Datei '{0}' konnte nicht gespeichert werden"), name));
                }
            }
            var foundVorgang = GEObüroMain.SetzeVorgang(path, mail, true, mailpath, emailInfo, mailIsUnread, mailDate);
            if (foundVorgang != null)
            {
                // AuftragsId is set to -1 through BeginInvoke, so it runs after the drop handler
                // has finished.
                this.BeginInvoke((Action)(() =>
                {
                    foundVorgang.AuftragsId = -1;
                }
                ));
            }
        }

        private void SetInfo()
        {
            // ElementId must hold an integer here; the new-address value "-1" would give counts
            // for ID -1.
            int adressId = Convert.ToInt32(CurrentElem.ElementId);
            string query;
            // Counts distinct jobs linked to this address.
            query = "select count(distinct #auftrag) from GBAuftragAdresse where #adresse=" + adressId;
            AnzAufträge.Text = DbConnector.ExecuteScalar<int>(query).ToString();

            // Counts this address's Vorgang records with Vorgangsart 2, 3 or 4 and no end date,
            // shown as open invoices.
            query = "select count(*) from GBVorgang where #adresse=" + adressId + " and gbvorgang.#vorgangsart in (2,3,4) and ende is null";
            AnzRechnungen.Text = DbConnector.ExecuteScalar<int>(query).ToString();
        }

        private void AnzRechnungen_DoubleClick(object sender, EventArgs e)
        {
            // Depending on the setting, exactly one of the click and double-click handlers opens
            // the search.
            if (GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick)
            {
                ClickAction(sender, e);
            }
        }

        private void AnzRechnungen_Click(object sender, EventArgs e)
        {
            if (!GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick)
            {
                ClickAction(sender, e);
            }
        }

        private void ClickAction(object sender, EventArgs e)
        {
            // Nothing opens for a missing or unsaved address or when the count shows "0".
            if (CurrentElem == null)
                return;
            if (CurrentElem.ElementId == "-1")
                return;
            if (AnzRechnungen.Text.ToString() == "0")
                return; //es macht keinen Sinn nach einem Vorgang zu suchen, der nicht existiert

            GBSuche suche = OpenOffeneRechnungSuche();
            OpenOffeneRechnung(suche);
        }

        private GBSuche OpenOffeneRechnungSuche()
        {
            // Returns null when the invoice search form cannot be opened, and OpenOffeneRechnung
            // then does nothing.
            FormDetail fd = GEObüroMain.gbform.OpenRechnungSuche();
            if (fd == null)
            {
                return null;
            }
            GBSuche suche = fd.ObjektControl as GBSuche;
            return suche;
        }

        private void OpenOffeneRechnung(GBSuche suche)
        {
            if (suche == null)
            {
                return;
            }
            // die Suche wird auf diese Adresse eingestellt
            int adid = Convert.ToInt32(CurrentElem.ElementId);
            suche.SucheOffeneRechnungen(adid);
        }

        /// <summary>
        /// Cuts a string to at most len characters; ("Hauptstraße", 5) gives "Haupt".
        /// </summary>
        private string maxstring(string s, int len)
        {
            if (s.Length <= len)
            {
                return s;
            }
            return s.Substring(0, len);
        }

        /// <summary>
        /// Returns true to stop the save. With -1 the save goes on. A positive ID discards the
        /// edits and opens that existing address. With 0 (cancelled) the save stops and nothing
        /// else happens.
        /// </summary>
        private bool checkDoppelteAdressen()
        {
            DataRow dr = ((DataRowView)Bm.Current).Row;
            int ret = CheckDoppelteAdressen(FindForm(), dr, false);
            if (ret == -1)
            {
                return false;
            }
            else if (ret > 0)
            {
                ErrorMessage(ml.ml_string(1977, "identische Adresse ist bereits vorhanden"));
                ds.RejectChanges();
                (FindForm() as FormDetail).ID = ret.ToString();
            }

            return true;
        }
        /// <summary>
        /// Returns -1 to allow a new address, 0 when cancelled, or the ID of an existing address.
        /// setNull changes the passed row, and force always shows the dialog and disables its
        /// cancel button.
        /// </summary>
        public static int CheckDoppelteAdressen(Form parentForm, DataRow dr, bool force)
        {
            int ret = -1;
            setNull(dr);
            AdressNormalisierer normalizer = new AdressNormalisierer();
            ArrayList words = normalizer.GetNormalizedWords(dr, false);
            if (words.Count > 0)
            {
                string select =
                    "select ID,Kurzname,Anrede,Firma, Abteilung, #PAnrede, #Titel, Vorname, Nachname, #PAnrede#PAnrede2, #Titel#Titel2, Vorname2, Nachname2,  Strasse, Hausnr, Plz, Ort from "
                    + "(select #Adresse, count (#Adresse) c from GBAdresseWortindex where ";

                string where = string.Empty;
                foreach (string word in words)
                {
                    // Each word is cut to the configured word-index length and single quotes are
                    // doubled before it goes into the query.
                    int maxLen = Math.Min(word.Length, GEObüroMain.GBEinstellungen.AdressenWortIndexLänge);
                    string suchWord = word.Substring(0, maxLen);
                    if (where.Length > 0)
                    {
                        where = where + " or ";
                    }
                    where = where + string.Format("Wort='{0}'", suchWord.Replace("'", "''"));
                }
                where = where + "group by #Adresse) a join GBAdresse on GBAdresse.ID=a.#Adresse where c>=" + (words.Count - 1).ToString();

                AdressErrorForm err = new AdressErrorForm();
                using (err)
                {
                    err.ErrorText = ml.ml_string(1929, "Ähnliche Adresse(n) gefunden.");
                    err.Liste.SetSelect(new SelectEventArgs(select + where));
                    err.Liste.DataGrid.AutoSizeColumns();
                    // With no candidate found, ret stays -1.
                    if (err.Liste.DataSet.Tables[0].Rows.Count > 0)
                    {
                        bool gleich = false;
                        // Prüfen, ob die Adressen genau gleich sind
                        // Voraussetzung 1 in Tabelle --> trifft immer zu
                        // Voraussetzung 2: Suchspalten-Namen sollen den Einsprungrelevanten Spalten (AdressSuche) entsprechen
                        foreach (DataRow x in err.Liste.DataSet.Tables[0].Rows)
                        {
                            gleich = true;
                            // Column 0 (ID) is skipped; the other columns are compared as strings,
                            // and the first candidate that is equal in all of them gives its ID.
                            for (int i = 1; i < x.Table.Columns.Count; i++)
                            {
                                string column = x.Table.Columns[i].ColumnName;
                                if (dr[column].ToString() != x[column].ToString())
                                {
                                    gleich = false;
                                    break;
                                }
                            }
                            if (gleich)
                            {
                                ret = (int)x[0];
                                break;
                            }
                        }
                        // An exact match without force returns that ID without a dialog. Otherwise
                        // Retry gives the selected ID, Cancel gives 0 and OK gives -1.
                        if (!gleich || force)
                        {
                            // Abbrechen Button setzten
                            err.buttonCancel.Enabled = !force;
                            err.SetNeueAdresse(dr);

                            err.ShowDialog(parentForm);
                            if (err.DialogResult == DialogResult.Retry)
                            {
                                ret = err.SelectedID;
                            }
                            else if (err.DialogResult == DialogResult.Cancel)
                            {
                                ret = 0;
                            }
                            else if (err.DialogResult == DialogResult.OK)
                            {
                                ret = -1;
                            }
                        }
                    }
                }
            }
            return ret;
        }

        private bool checkKurzNamen()
        {
            DataRow dr = ds.Tables[0].Rows[0];
            // Checked only for new rows or a changed Kurzname, and only when it is not empty.
            if (dr.RowState == DataRowState.Added ||
                (dr.RowState == DataRowState.Modified &&
                    !object.Equals(dr["Kurzname"], dr["Kurzname", DataRowVersion.Original])))
            {
                if (dr["Kurzname"].ToString().Length > 0)
                {

                    // Forcen
                    // bzw. akzeptieren
                    string kurzname = dr["Kurzname"].ToString().ToUpper();
                    if (kurzname != dr["Kurzname"].ToString())
                    {
                        dr["Kurzname"] = kurzname;
                    }
                    // falls mit den Spaltennamen was geschieht, muß auch diese Abfrage angepasst werden!!!
                    AdressDataManager m = new AdressDataManager();
                    // Lists addresses with the same Kurzname, showing name, street, PLZ and Ort;
                    // single quotes in the Kurzname are doubled.
                    string select = "select ID, "
                        + string.Format(m.AdressName, "','" + " +") + " Name, "
                        + m.Strasse + " AS 'Straße', Plz, Ort "
                        + " from GBAdresse where Kurzname='" + dr["Kurzname"].ToString().Replace("'", "''") + "'";
                    if (dr.RowState == DataRowState.Added)
                    {
                        select = select + " and ID<>" + dr["ID"];
                    }
                    return errorAdressSelectForm(dr, ml.ml_string(1936, "Es existieren bereits Adressen mit dem angegebenen Kurznamen."), select);
                }
            }
            return false;
        }
        private bool errorAdressSelectForm(DataRow r, string titel, string select)
        {
            // Returns true to stop the save. The dialog only appears when the query finds rows.
            bool result = false;
            AdressErrorForm err = new AdressErrorForm();
            using (err)
            {
                err.ErrorText = titel;
                err.SetNeueAdresse(r);
                err.Liste.SetSelect(new SelectEventArgs(select));
                if (err.Liste.DataSet.Tables[0].Rows.Count > 0)
                {
                    err.ShowDialog(this);
                    // Retry discards the edits and opens the selected address; Cancel and Retry
                    // both stop the save, while OK lets it go on.
                    if (err.DialogResult == DialogResult.Retry)
                    {
                        // es soll die selektierte Adresse gezeigt, 
                        // und die editierten Änderungen werden akzeptiert
                        ds.RejectChanges();
                        (FindForm() as FormDetail).ID = err.SelectedID.ToString();
                    }
                    if (err.DialogResult == DialogResult.Cancel || err.DialogResult == DialogResult.Retry)
                    {
                        result = true;
                    }

                }
            }
            return result;
        }
    }
}
