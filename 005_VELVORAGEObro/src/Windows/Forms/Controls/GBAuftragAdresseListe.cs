/*
 * Lists the addresses linked to an order, or the orders linked to an address, with one grid row
 * per pair and the address types merged into one Adresstyp value. SetSelect keeps the raw
 * one-row-per-type result in gesichertesDataSet. It then copies and groups that data into ds,
 * adding read-only rows from cadastral districts and from the parent order. SaveNewAdressen first
 * inserts addresses created in the combo box. SaveChanges then expands each grouped row back into
 * per-type rows of gesichertesDataSet, deletes the rows that are no longer referenced and lets the
 * base class save that set. Double-clicking an empty address cell opens a new address form, and
 * its Saved event writes the new id back.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEOgraf.Data;
using VELVORA.Ressource;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag
    {
        public partial class GBAuftragAdresseListe : GBXXXListe
        {
            /// <summary>
            /// Ungrouped query result, one row per order, address and address type. SaveChanges
            /// edits and saves this set, not the grouped display table.
            /// </summary>
            DataSet gesichertesDataSet;
            private readonly ExpressSchriftverkehr.IExpressSchriftverkehrService expressSchriftverkehrService;
            GBComboBoxAdresse adressComboBox;
            /// <summary>
            /// Set in Adresse_DoubleClick when the current grid row was still detached, so
            /// Adresse_Saved knows to add a row before writing the address id.
            /// </summary>
            bool addnew;

            public bool AddGemarkungsUndHauptauftragsAdressen
            {
                get { return this.addGemarkungsUndHauptauftragsAdressen; }
                set { this.addGemarkungsUndHauptauftragsAdressen = value; }
            }

            public AdressTypenCheckComboBox AdressTypenCheckComboBox
            {
                // The check combo box belongs to the Adresstypen column style, and every Adresstyp
                // created in gruppiereAdressen is tied to it.
                get { return adressTypGruppeColumnStyle.Control as AdressTypenCheckComboBox; }
            }

            public override object Settings
            {
                get
                {
                    return base.Settings;
                }
                set
                {
                    // The base setter runs with an empty defaultSort; the saved value is put back
                    // afterwards.
                    var defaultSortTemp = defaultSort;
                    defaultSort = string.Empty;
                    base.Settings = value;
                    defaultSort = defaultSortTemp;
                }
            }

            public GBAuftragAdresseListe()
            {
                MappingHeaderTextHash.Add("BEMERKUNG", ML.ml.ml_string(456, "Info"));
                MappingHeaderTextHash.Add("ADRESSTYPEN", ML.ml.ml_string(1872, "Adresstypen"));
                // Column header captions are registered before any columns exist, so the Info and
                // Adresstypen headers are already mapped when the grid builds its styles.
                this.expressSchriftverkehrService = new ExpressSchriftverkehr.ExpressSchriftverkehrService(GBDB.Instance, GBForm.GEObüroParameter);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Both handlers hang on events of long-lived objects, the static
                    // GBControl.Saved and the main form's filter combo box, so they are removed
                    // here to stop a disposed list from being called.
                    GBControl.Saved -= Adresse_Saved;
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;
                }
                base.Dispose(disposing);
            }


            AdressTypGruppeColumn adressTypGruppeColumnStyle = new AdressTypGruppeColumn();
            bool addGemarkungsUndHauptauftragsAdressen = true;

            /// <summary>
            /// Keeps only the parts of a comma list that parse as integers and writes them back in
            /// canonical form, for example " 3, x,07" gives "3,7" and null gives "". The result is
            /// placed directly into SQL IN lists below.
            /// </summary>
            static string NurGanzzahligeIds(string ids)
            {
                var teile = new System.Collections.Generic.List<string>();
                foreach (var teil in (ids ?? string.Empty).Split(','))
                {
                    int id;
                    if (int.TryParse(teil.Trim(), out id))
                    {
                        teile.Add(id.ToString());
                    }
                }
                return string.Join(",", teile);
            }

            public override void SetSelect(SelectEventArgs e)
            {
                DataTable at = new DataTable();
                // Loads each address type's sort rank once per select; gruppiereAdressen uses it
                // to order types within a group and the grid's final sort.
                using (OleDbDataAdapter dacc = GBDB.Instance.CreateDataAdapter("SELECT id, sortierung FROM GBAdresstyp ORDER BY id"))
                {
                    dacc.Fill(at);
                }
                Hashtable sortierungHash = new Hashtable();
                foreach (DataRow dr in at.Rows)
                {
                    sortierungHash.Add(dr["id"], dr["sortierung"]);
                }
                // ds is cleared so the base SetSelect fills a fresh set.
                ds = null;
                if (e.ElementTyp == "Adresse")
                {
                    // Removing before adding keeps a single subscription even though SetSelect
                    // runs for every selection, and the filter only applies when an address is
                    // shown.
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;
                    where = GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true);
                }
                // Cleared so the base select does not sort by a _sortierung column that the raw
                // result does not have yet.
                defaultSort = "";
                base.SetSelect(e);
                // The raw result is kept untouched for SaveChanges; all grouping happens on the
                // copy t.
                this.gesichertesDataSet = ds;
                DataTable t = ds.Tables[0].Copy();
                addColumns(t);
                if (addGemarkungsUndHauptauftragsAdressen)
                {
                    if (e.ElementTyp == "Auftrag")
                    {
                        // For a single order, or a comma list of orders, this is the set of order
                        // ids whose district addresses are added.
                        string auftragsIds = NurGanzzahligeIds(e.ElementId);

                        if (Zusammenfassung && !IsAuftragsProjekt)
                        {
                            // For a summary view that is not a project, the order's section ids
                            // are added through GBSuche; int.Parse requires ElementId to be a
                            // single integer here.
                            auftragsIds = NurGanzzahligeIds(GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(e.ElementId)));
                        }

                        // Constraints are dropped because the extra rows can repeat keys already
                        // in the table, for example an address that is both linked directly and
                        // through a district.
                        t.Constraints.Clear();
                        // District addresses come in flagged _readonly and not from a parent
                        // order.
                        string gemarkungssql = @";
SELECT GBAuftragGemarkung.#Auftrag,GBLinkGemarkungAdresse.#Adresse,#Adresstyp
, GBLinkGemarkungAdresse.Bemerkung
,cast (1 as Bit) _readonly
,cast(0 as Bit) _ÜbergeordneterAuftrag 
FROM GBAuftragGemarkung 
join GBLinkGemarkungAdresse on GBAuftragGemarkung.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung 
where GBAuftragGemarkung.#Auftrag in ({0})";
                        // For orders that are not projects, addresses of the parent order are
                        // appended for orders that are sections. These rows have both flags set.
                        if (!IsAuftragsProjekt)
                        {
                            // This Format fills only the appended part's {0} with the selected
                            // element ids, so the combined string keeps a single {0}, in the
                            // district part, for the next Format.
                            gemarkungssql += string.Format(@"
union 
select GBAuftragAdresse.#Auftrag,GBAuftragAdresse.#Adresse,GBAuftragAdresse.#Adresstyp
,GBAuftragAdresse.Bemerkung
,cast (1 as Bit) _readonly
,cast(1 as Bit) _ÜbergeordneterAuftrag 
from GBAuftragAdresse 
where #Auftrag in (select #Auftrag#Hauptauftrag from GBAuftrag where ID in ({0}) and Abschnitt is not null)", NurGanzzahligeIds(e.ElementId));
                        }

                        // Fills the remaining {0}, in the district query, with auftragsIds, which
                        // may include section ids.
                        gemarkungssql = string.Format(gemarkungssql, auftragsIds);

                        using (OleDbDataAdapter dacc = GBDB.Instance.CreateDataAdapter(gemarkungssql))
                        {
                            dacc.Fill(t);
                        }
                    }
                }
                gruppiereAdressen(t, sortierungHash, e.ElementTyp);
                t.AcceptChanges();
                // #adresstyp may be empty on grid-added rows, because the type now lives in the
                // non-null Adresstypen column.
                t.Columns["#adresstyp"].AllowDBNull = true;
                t.Columns["Adresstypen"].AllowDBNull = false;
                ds = new DataSet();
                ds.Tables.Add(t);
                // Old table styles are disposed and cleared so setDataSource builds new column
                // styles for the new columns.
                if (Grid.TableStyles.Count > 0)
                {
                    foreach (DataGridTableStyle x in Grid.TableStyles)
                    {
                        x.Dispose();
                    }
                    Grid.TableStyles.Clear();
                }
                // New rows without a rank sort after all typed rows.
                t.Columns["_sortierung"].DefaultValue = int.MaxValue;
                setDataSource(t);
                defaultSort = "_sortierung";
                t.DefaultView.Sort = defaultSort;
                // Created for its side effect, like the check below, which runs only when the list
                // is not for an order.
                new PrüfeAdresseAufKreditwürdigkeitBeiKostenträger();

                if (_currentelem.ElementTyp != "Auftrag")
                {
                    new PrüfeAufNochVerwendeteAdressen(CoreFactory.CreateUserCommunicatorLazy(null), a => BeginInvoke(a));
                }
            }

            private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
            {
                // A change of the order filter reruns the select with the new filter.
                Requery();
            }
            void addColumns(DataTable table)
            {
                // Added to the copy only: the grouped type object, the sort rank, the read-only
                // flag and a slot for a related row.
                table.Columns.Add("Adresstypen", typeof(Adresstyp));
                table.Columns.Add("_sortierung", typeof(int));
                table.Columns.Add("_readonly", typeof(bool));
                table.Columns.Add("_NasRow", typeof(DataRow)).AllowDBNull = true;
            }
            /// <summary>
            /// Merges rows in place. Rows are sorted by the displayed key, the other key and the
            /// type rank. A row is folded into the previous kept row when the primary key matches
            /// and the _readonly flag matches; for projects, the order must also match. For
            /// example, address 5 with type 2 remark "A" and type 7 remark "B" becomes one row with
            /// types {2,7} and remark "A B".
            /// </summary>
            void gruppiereAdressen(DataTable table, Hashtable sortierungHash, string elementTyp)
            {
                foreach (DataRow dr in table.Rows)
                {
                    // Missing ranks come from the hashtable as null for types absent from
                    // GBAdresstyp.
                    dr["_sortierung"] = sortierungHash[dr["#Adresstyp"]];
                }
                // For an address the rows are grouped by order; for an order they are grouped by
                // address.
                string primary = (elementTyp == "Adresse" ? "#Auftrag" : "#Adresse");
                string secondary = (elementTyp == "Adresse" ? "#Adresse" : "#Auftrag");
                table.DefaultView.Sort = primary + ", " + secondary + ", _sortierung";
                DataRow currentrow = null;
                for (int i = 0; i < table.DefaultView.Count; i++)
                {
                    var r = table.DefaultView[i].Row;
                    // Rows arrive in group order through the sorted view, so comparing with the
                    // last kept row is enough to find the group.
                    if (currentrow != null && currentrow[primary].Equals(r[primary])
                        && (!IsAuftragsProjekt || currentrow["#Auftrag"].Equals(r["#Auftrag"]))
                        && currentrow["_readonly"].Equals(r["_readonly"]))
                    {
                        ((Adresstyp)currentrow["Adresstypen"]).Add((int)r["#Adresstyp"]);
                        // Remarks are joined with one space, and empty remarks add nothing.
                        string bemerkung = r["Bemerkung"].ToString();
                        if (bemerkung.Length > 0)
                        {
                            if (currentrow["Bemerkung"].ToString().Length > 0)
                            {
                                bemerkung = " " + bemerkung;
                            }
                            currentrow["Bemerkung"] = currentrow["Bemerkung"].ToString() + bemerkung;
                        }
                        // Deleting the row removes it from the view of current rows, so the index
                        // is moved back one step to read the row that has taken its place.
                        r.Delete();
                        i--;
                    }
                    else
                    {
                        currentrow = r;
                        // Columns copied from the base table may be read-only, so they are
                        // unlocked before the first write.
                        currentrow.Table.Columns["Adresstypen"].ReadOnly = currentrow.Table.Columns["Bemerkung"].ReadOnly = false;
                        currentrow["Adresstypen"] = new Adresstyp((int)r["#Adresstyp"], this.AdressTypenCheckComboBox);
                        currentrow["Bemerkung"] = r["Bemerkung"];
                    }
                }
                // Accepting changes makes the merge the baseline, so SaveChanges sees only edits
                // the user makes afterwards.
                table.AcceptChanges();
            }

            protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
            {
                // A row flagged _readonly is locked in every column except the Adresstypen group
                // column, and that column is locked too when the row comes from the parent order.
                // So district rows keep their types editable.
                if (row != null
                    && (!(cs is AdressTypGruppeColumn)
                        || row.DataView.Table.Columns.Contains("_ÜbergeordneterAuftrag") && row["_ÜbergeordneterAuftrag"].Equals(true))
                    && (row.DataView.Table.Columns.Contains("_readonly") && row["_readonly"].Equals(true)))
                {
                    return true;
                }
                return base.isReadOnly(cs, row);
            }
            void SaveNewAdressen()
            {
                // Ids of -10 or lower mark addresses entered in the combo box but not yet stored.
                DataRow[] newAdresseRows = ds.Tables[0].Select("[#Adresse] <= -10");
                if (newAdresseRows.Length > 0)
                {
                    AdressenWortIndexGenerator adressenWortIndexGenerator = new AdressenWortIndexGenerator(GBDB.Instance, new AdressNormalisierer());
                    AuftragsFlurstücksdatenWriter writer = new AuftragsFlurstücksdatenWriter(GBDB.Instance, adressenWortIndexGenerator);

                    System.Collections.Generic.List<DataRow> rowsToInsert = new System.Collections.Generic.List<DataRow>();
                    // All searched items are loaded so that GetItem can find every pending
                    // address.
                    adressComboBox.LoadAllSearchedItems();
                    foreach (var row in newAdresseRows)
                    {
                        if (row.RowState != DataRowState.Deleted)
                        {

                            var dataRow = adressComboBox.GetItem(row["#Adresse"]).Tag as DataRow;
                            // Several grid rows may refer to the same new address, so each address
                            // row is inserted only once.
                            if (dataRow != null && !rowsToInsert.Contains(dataRow))
                            {
                                rowsToInsert.Add(dataRow);
                            }
                        }
                    }

                    if (rowsToInsert.Count > 0)
                    {
                        writer.InsertAdressen(rowsToInsert.ToArray(), GBForm.UserID);

                        // After the insert, each live grid row with a negative id gets the real id
                        // from the inserted AdressenRow, so SaveChanges writes stored ids.
                        foreach (DataRowView row in (DataView)Grid.CurrencyManager.List)
                        {
                            if (row.Row.RowState != DataRowState.Deleted && (int)row["#Adresse"] < -1)
                            {
                                var adressRow = (FlurstücksDataSet.AdressenRow)((BaseComboBox)adressComboBox).GetItem(row["#Adresse"]).Tag;
                                row["#Adresse"] = adressRow.__Adresse;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Saving takes four steps. New addresses are stored, the grouped rows are expanded
            /// into per-type rows of gesichertesDataSet, changed addresses are unarchived, and raw
            /// rows that no grouped row produced are deleted before the base save.
            /// </summary>
            public override void SaveChanges()
            {
                SaveNewAdressen();
                ArrayList tempds = new ArrayList();
                AdressTypenCheckComboBox adressTypenCheckBox = new AdressTypenCheckComboBox();
                // Archive resets are collected only when the list belongs to an order.
                var geänderteAdressIDs = _currentelem.ElementTyp == "Auftrag" ? new ArrayList() : null;

                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    if (geänderteAdressIDs != null)
                    {
                        // New rows, and rows whose address changed, count as changed. The row
                        // state is tested first because reading a value of a deleted row throws.
                        if (r.RowState == DataRowState.Added || r.RowState == DataRowState.Modified && !r["#Adresse", DataRowVersion.Original].Equals(r["#Adresse"]))
                        {
                            geänderteAdressIDs.Add(r["#Adresse"]);
                        }
                    }


                    if (r.RowState != DataRowState.Deleted)
                    {
                        object adressUeberGemarkungsOderÜbergeordneteAuftragsadresse = false;
                        if (_currentelem.ElementTyp == "Auftrag" && AddGemarkungsUndHauptauftragsAdressen)
                        {
                            // Rows from the parent order carry true here and are skipped below,
                            // since they belong to another order.
                            adressUeberGemarkungsOderÜbergeordneteAuftragsadresse = r["_ÜbergeordneterAuftrag"];
                        }

                        string check = r["Adresstypen"].ToString();
                        if ((false.Equals(adressUeberGemarkungsOderÜbergeordneteAuftragsadresse) || adressUeberGemarkungsOderÜbergeordneteAuftragsadresse is DBNull)
                            && check.Length > 0)
                        {
                            // Split() with no argument splits on whitespace, so the type object's
                            // text is read as whitespace-separated integer ids.
                            string[] idx = check.Split();
                            bool first = false;
                            for (int i = 0; i < idx.Length; i++)
                            {
                                string id = idx[i];
                                // Hidden types are not written back and so are not kept in tempds.
                                if (adressTypenCheckBox.IsHiddenAdressTyp(int.Parse(id)))
                                {
                                    continue;
                                }
                                // An existing raw row for the same type, order and address is
                                // reused, so unchanged pairs stay Unchanged rather than being
                                // deleted and added again.
                                DataRow[] rows1 = gesichertesDataSet.Tables[0].Select(
                                    string.Format("[#Adresstyp]={0} AND [#Auftrag]={1} AND [#Adresse]={2}",
                                        id, r["#Auftrag"], r["#Adresse"]));
                                DataRow newrow;
                                if (rows1.Length == 0)
                                {
                                    newrow = gesichertesDataSet.Tables[0].NewRow();
                                    newrow["#Adresstyp"] = int.Parse(id);
                                    newrow["#Auftrag"] = r["#Auftrag"];
                                    newrow["#Adresse"] = r["#Adresse"];

                                    gesichertesDataSet.Tables[0].Rows.Add(newrow);
                                }
                                else
                                {
                                    newrow = rows1[0];
                                }
                                tempds.Add(newrow);
                                // Only the first kept type of a grouped row gets the remark; later
                                // types get DBNull. This stops the joined remark from being stored
                                // once for each type.
                                if (first)
                                {
                                    newrow["Bemerkung"] = System.DBNull.Value;
                                }
                                else
                                {
                                    newrow["Bemerkung"] = r["Bemerkung"];
                                    first = true;
                                }
                            }
                        }
                    }
                }                

                if(geänderteAdressIDs != null && geänderteAdressIDs.Count > 0)
                {
                    string archivSql = "UPDATE GBAdresse SET Archiviert=0, Datum_archiviert=NULL WHERE ID IN({0});";
                    // ToArray(typeof(int)) requires every collected id to be a boxed int.
                    archivSql = string.Format(archivSql, GBDB.GetIdAuflistung((System.Int32[])geänderteAdressIDs.ToArray(typeof(int))));
                    GBDB.Instance.CreateCommand(archivSql).ExecuteNonQuery();
                }
                
                // Raw rows that no grouped row produced in the loop above are deleted, which
                // removes types the user unchecked and rows the user deleted.
                foreach (DataRow r in gesichertesDataSet.Tables[0].Rows)
                {
                    if (!tempds.Contains(r))
                    {
                        r.Delete();
                    }
                }
                // The raw set becomes ds so the base save writes per-type rows, and _bm is cleared
                // afterwards.
                ds = gesichertesDataSet;
                base.SaveChanges();
                _bm = null;
            }
            protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
            {
                // Before grouping the table has no Adresstypen column, so no styles are created
                // for it.
                if (!c.Table.Columns.Contains("Adresstypen"))
                {
                    return null;
                }
                switch (c.ColumnName)
                {
                    // The shared adressTypGruppeColumnStyle is reused, and double-clicking its
                    // control opens the address type list through OnSelected.
                    case "Adresstypen":
                        cs = base.CreateColumnStyle(c, adressTypGruppeColumnStyle);
                        cs.Control.DoubleClick += Control_DoubleClick;
                        cs.Width = 100;
                        break;
                    case "Bemerkung":
                        cs = base.CreateColumnStyle(c, cs);
                        break;
                    // No new style is made for the raw type column; the incoming cs is returned
                    // unchanged.
                    case "#Adresstyp":
                        break;
                    default:
                        cs = base.CreateColumnStyle(c, cs);
                        break;
                }
                if (c.ColumnName == "#Adresse" && cs != null)
                {
                    // The address combo box is kept for SaveNewAdressen and for the double-click
                    // handler.
                    adressComboBox = (GBComboBoxAdresse)cs.Control;
                    adressComboBox.DoubleClick += Adresse_DoubleClick;
                }
                return cs;
            }

            void Control_DoubleClick(object sender, EventArgs e)
            {
                OnSelected(new SelectEventArgs("Adresstyp", 1));
            }

            void Adresse_DoubleClick(object sender, EventArgs e)
            {
                // Only an empty address cell opens the form for a new address.
                if (adressComboBox.SelectedValue == null)
                {
                    DataRowView bm = Grid.CurrencyManager.Current as DataRowView;
                    // A detached current row is a new grid row that is not yet in the table, so
                    // Adresse_Saved must add it first.
                    addnew = bm.Row.RowState == DataRowState.Detached;
                    var newAdressForm = GEObüroMain.gbform.ShowMdiForm("Adresse");
                    if (newAdressForm != null)
                    {
                        newAdressForm.ObjektController.OnNeu();
                        // Removing before adding keeps one subscription when the user
                        // double-clicks several times.
                        GBControl.Saved -= Adresse_Saved;
                        GBControl.Saved += Adresse_Saved;
                    }
                }
            }

            void Adresse_Saved(object sender, EventArgs e)
            {
                // Saves of other address forms while this list is hidden are ignored, and the
                // subscription stays in place.
                if (!Visible)
                {
                    return;
                }
                GBAdresse ad = sender as GBAdresse;
                if (ad == null)
                {
                    return;
                }
                // One-shot: the handler detaches itself after the first save of a GBAdresse.
                GBControl.Saved -= Adresse_Saved;
                // Run through BeginInvoke so the grid is changed after the save event has
                // returned, on the control's thread.
                Action doSelectAdresse = () =>
                {
                    if (addnew)
                    {
                        Addnew();
                    }
                    (Grid.CurrencyManager.Current as DataRowView)["#Adresse"] = Convert.ToInt32(ad.CurrentElem.ElementId);

                    FindForm().Activate();
                    // Tab moves focus out of the cell so the grid takes the new address value.
                    SendKeys.Send("{TAB}");
                };
                BeginInvoke(doSelectAdresse);
            }

            protected override MenuItem[] CreateMenu(DataRow currentRow)
            {
                // Without a FormDetail an empty menu is returned; for a missing or read-only
                // object, null is returned.
                FormDetail form = FindForm() as FormDetail;
                if (form == null)
                {
                    return new MenuItem[0];
                }
                GBObjekt objCtrl = form.ObjektControl as GBObjekt;
                if (objCtrl == null || objCtrl.ReadOnly)
                {
                    return null;
                }
                MenuItem[] menu = new MenuItem[] {
                    new ContextMenuItem(ML.ml.ml_string(353, "Express-Schriftverkehr"),
                        Icons16.Print_All_Pages_16x16, Shortcut.None, new EventHandler(menuMultiSchriftverkehr_Click))};

                return menu;
            }

            private Tuple<int, int, string> GetAuftragAdresseAdresstypFromIndex(DataView dv, int pos)
            {
                // A single order id comes from the element; for an address element, or for several
                // orders such as "12,13", it comes from the row. The address id comes from the
                // element unless the element is an order, and the type text is taken from the
                // group column at the same position.
                int auftragId = CurrentElem.ElementTyp == "Auftrag" && !CurrentElem.ElementId.Contains(",") ? Convert.ToInt32(CurrentElem.ElementId) : Convert.ToInt32(dv[pos]["#Auftrag"]);
                int adressId = this.CurrentElem.ElementTyp != "Auftrag" ? Convert.ToInt32(this.CurrentElem.ElementId) : Convert.ToInt32(dv[pos]["#Adresse"]);
                string adressTyp = this.adressTypGruppeColumnStyle.GetDisplayValue(pos).ToString();
                return new Tuple<int, int, string>(auftragId, adressId, adressTyp);
            }            
        }
    }
}
