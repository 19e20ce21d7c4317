/*
 * Holds the settings, editor wiring and data binding of the order control, plus a nested grid list
 * of the addresses linked to an order or to an address. The list loads one row per address and
 * address type, then folds rows of the same address into one row whose Adresstyp value collects
 * every type id. For an order it also adds read-only addresses taken from the order's Gemarkungen
 * and, for sections, from the main order. On save the folded rows are expanded back into one row
 * per visible type in the saved original data set, which the base class then writes. A
 * double-click on the address combo box opens a new address form, and the saved id is written into
 * the current row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Auftrag.Initializer;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEOgraf.Data;
using VELVORA.Ressource;
using NLog;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        public static bool MarkImportedData = false;

        /// <summary>
        /// Copies the current base settings, default responsible employee, IngModus and dock
        /// auto-hide state into a settings object; SetSettingsToControls applies the same fields in
        /// reverse.
        /// </summary>
        private GBAuftragSettings GetSettingsFromControls()
        {
            return new GBAuftragSettings
            {
                Settings = base.Settings,
                DefaultVerantwortlicherMitarbeiterID = GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID,
                IngModus = ingModus,
                InfoDockAutoHide = InfoDockAutoHide
            };
        }

        private void SetSettingsToControls(GBAuftragSettings auftragSettings)
        {
            base.Settings = auftragSettings.Settings;
            GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = auftragSettings.DefaultVerantwortlicherMitarbeiterID;
            // The tab pages are rebuilt only when the stored IngModus equals the current one; the
            // field itself is not changed here.
            if (auftragSettings.IngModus == ingModus)
            {
                // The handler is detached first so that refreshing the pages and selecting page 0
                // does not run tab_SelectedIndexChanged.
                tab.SelectedPageChanged -= new LayoutTabPageChangedEventHandler(tab_SelectedIndexChanged);
                refreshTabPages(false);
                tab.SelectedTabPageIndex = 0;
                // Removing before adding leaves exactly one subscription, even if the handler was
                // already attached before this method ran.
                tab.SelectedPageChanged -= new LayoutTabPageChangedEventHandler(tab_SelectedIndexChanged);
                tab.SelectedPageChanged += new LayoutTabPageChangedEventHandler(tab_SelectedIndexChanged);
            }

            InfoDockAutoHide = auftragSettings.InfoDockAutoHide;
        }

        /// <summary>
        /// Builds a container on first use only, then attaches the same repository adapter and
        /// executor to all seven editor wrappers.
        /// </summary>
        private void AttachEditorWrapper()
        {
            if (context == null)
            {
                var containerBuilder = IoC.CreateBuilder();
                context = containerBuilder.Build();
            }

            repositoryAdapter = context.Resolve<GEObüroRepositoryItemAdapter>();
            var executor = context.Resolve<IExecutor>();
            stammdatenControl.editorWrapperControlProjekt.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlAuftragsart.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlLagerort.Attach(repositoryAdapter, executor);
            stammdatenControl.editorWrapperControlVerantwortlich.Attach(repositoryAdapter, executor);
            editorWrapperControlAuftraggeber.Attach(repositoryAdapter, executor);
            editorWrapperControlSchätzungAdresse.Attach(repositoryAdapter, executor);
            editorWrapperControlFirma.Attach(repositoryAdapter, executor);
            // The Auftraggeber and Firma editors have all their editor buttons removed after
            // attaching.
            editorWrapperControlAuftraggeber.Edit.Properties.Buttons.Clear();
            editorWrapperControlFirma.Edit.Properties.Buttons.Clear();
        }

        private void AddEvents()
        {
            dockPanelInfo.VisibilityChanged += new VisibilityChangedEventHandler(DockPanelInfo_VisibilityChanged);
            // Each initializer is only constructed with its target control; the instances are not
            // kept in any field.
            var x = new PathEditInitializer(stammdatenControl.buttonEditDatenVerzeichnis);
            var w = new TextEditAsDoubleInitializer(stammdatenControl.textEditRechtswert);
            var h = new TextEditAsDoubleInitializer(stammdatenControl.textEditHochwert);
            var h1 = new TextEditTextBausteinInitializer(stammdatenControl.memoEditBetreff);
            var h2 = new MemoPopUpInitializer(stammdatenControl.memoEditBetreff.Properties, GEObüroMain.GBEinstellungen);
        }

        /// <summary>
        /// The auto-hide preference is recorded only while the panel is shown or auto-hidden, so
        /// fully hiding the panel does not overwrite it.
        /// </summary>
        private void DockPanelInfo_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (dockPanelInfo.Visibility != DockVisibility.Hidden)
                InfoDockAutoHide = dockPanelInfo.Visibility == DockVisibility.AutoHide;
        }

        /// <summary>
        /// Binds the order data columns to the master-data controls through one ControlDataBinder;
        /// the Korrespondenznr field is bound directly through WinForms data bindings to its
        /// EditValue instead.
        /// </summary>
        private void BindControlsTo(DataTable dataSource)
        {
            new BindAuftragXRechnungKonfiguration(stammdatenControl.propertyGridControlXRechnung, Bm);
            new StrikeOutArichiviertInitializer(stammdatenControl.editorWrapperControlVerantwortlich.Edit);
            var controlDataBinder = new ControlDataBinder(dataSource);
            controlDataBinder.BindTo(stammdatenControl.editorWrapperControlProjekt.Edit, "#Projekt");
            // The Auftragsart binding is kept so its Parse event can report changes made by the
            // user.
            var binding = controlDataBinder.BindTo(stammdatenControl.editorWrapperControlAuftragsart.Edit, "#Auftragsart");
            SubscribeToAuftragsartChangingByUser(binding);
            controlDataBinder.BindTo(stammdatenControl.editorWrapperControlLagerort.Edit, "#Lagerort");
            controlDataBinder.BindTo(stammdatenControl.editorWrapperControlVerantwortlich.Edit, "#Mitarbeiter#verantwortlich");
            controlDataBinder.BindTo(stammdatenControl.textEditObjekt, "Objekt");
            controlDataBinder.BindTo(stammdatenControl.textEditLagebezeichnung, "Lage");
            controlDataBinder.BindTo(stammdatenControl.memoEditBetreff, "Betreff");
            controlDataBinder.BindTo(stammdatenControl.buttonEditDatenVerzeichnis, "TechnikPfad");
            controlDataBinder.BindTo(stammdatenControl.textEditBodenwert, "Bodenwert");
            controlDataBinder.BindTo(stammdatenControl.textEditGebäudewert, "Gebäudewert");
            controlDataBinder.BindTo(stammdatenControl.textEditNormalherstellungskosten, "Normalherstellungskosten");
            controlDataBinder.BindTo(stammdatenControl.textEditHochwert, "Hochwert");
            controlDataBinder.BindTo(stammdatenControl.textEditRechtswert, "Rechtswert");
            controlDataBinder.BindTo(textEditAuftragAngelegt, "AngelegtAm");
            controlDataBinder.BindTo(editorWrapperControlAuftraggeber.Edit, "Auftraggeber");
            controlDataBinder.BindTo(editorWrapperControlSchätzungAdresse.Edit, "#AdresseSchätzung");
            controlDataBinder.BindTo(editorWrapperControlFirma.Edit, "#Firma");
            this.Korrespondenznr.DataBindings.Add("EditValue", dataSource, "Korrespondenznr");
            // PlainTextOnly is set from the global settings before Notizen is bound.
            stammdatenControl.rtfTextBoxNotizen.PlainTextOnly = (GEObüroMain.GBEinstellungen.SaveNotizenAsPlainText);
            controlDataBinder.BindTo(stammdatenControl.rtfTextBoxNotizen, "Notizen");
        }

        private void SubscribeToAuftragsartChangingByUser(Binding binding)
        {
            binding.Parse += AuftragsartChanged_SendToZusAuftragsdaten;
        }

        /// <summary>
        /// Passes the table columns and the four text controls to the setter; the instance is not
        /// kept.
        /// </summary>
        private void SetMaxLength(DataColumnCollection columns)
        {
            var x = new TextEditMaxLengthSetterByBinding(columns, stammdatenControl.textEditObjekt,
                stammdatenControl.textEditLagebezeichnung,
                stammdatenControl.memoEditBetreff,
                stammdatenControl.buttonEditDatenVerzeichnis); 
        }

        /// <summary>
        /// The initMitarbeiter flag makes the default-value context menu be added only once.
        /// </summary>
        private void InitMitarbeiterComboBox()
        {
            if (!initMitarbeiter)
            {
                initMitarbeiter = true;
                // The set callback stores the editor's EditValue as int?, so a non-int value
                // becomes null; the reset callback clears the default.
                var initializer = new AddStandardwertContextMenuInitializer(stammdatenControl.editorWrapperControlVerantwortlich.Edit,
                    control => GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID =
                        stammdatenControl.editorWrapperControlVerantwortlich.Edit.EditValue as int?,
                    () => GBComboBoxMitarbeiter.DefaultVerantwortlicherMitarbeiterID = null);
            }
        }
        /// <summary>
        /// Liste zur Anzeige der Aufttragsadressen
        /// </summary>
        public partial class GBAuftragAdresseListe : GBXXXListe
        {
            /// <summary>
            /// The ungrouped data set produced by base.SetSelect, one row per address type;
            /// SaveChanges writes the folded rows back into it.
            /// </summary>
            private DataSet gesichertesDataSet;
            /// <summary>
            /// Taken from the #Adresse column style in CreateColumnStyle; SaveNewAdressen and
            /// Adresse_DoubleClick depend on it being set.
            /// </summary>
            private GBComboBoxAdresse adressComboBox;
            private AdressTypGruppeColumn adressTypGruppeColumnStyle = new AdressTypGruppeColumn();
            /// <summary>
            /// When true and the element is an order, SetSelect adds Gemarkung and main-order
            /// addresses and SaveChanges reads _ÜbergeordneterAuftrag.
            /// </summary>
            private bool addGemarkungsUndHauptauftragsAdressen = true;
            /// <summary>
            /// Set in Adresse_DoubleClick when the current grid row is still detached;
            /// Adresse_Saved then adds a new row before writing the id.
            /// </summary>
            private bool addnew;

            public bool AddGemarkungsUndHauptauftragsAdressen
            {
                get { return addGemarkungsUndHauptauftragsAdressen; }
                set { addGemarkungsUndHauptauftragsAdressen = value; }
            }

            public AdressTypenCheckComboBox AdressTypenCheckComboBox
            {
                // Returns null if the group column's control is not an AdressTypenCheckComboBox.
                get { return adressTypGruppeColumnStyle.Control as AdressTypenCheckComboBox; }
            }

            public override object Settings
            {
                get { return base.Settings; }
                set
                {
                    // The base setter runs with an empty defaultSort, and the previous value is
                    // restored afterwards.
                    string defSort = this.defaultSort;
                    this.defaultSort = string.Empty;
                    base.Settings = value;
                    this.defaultSort = defSort;
                }
            }

            public GBAuftragAdresseListe()
            {
                // Maps the upper-case column names to the localized header texts, falling back to
                // the given default strings.
                this.MappingHeaderTextHash.Add("BEMERKUNG", ml.ml_string(456, "Info"));
                this.MappingHeaderTextHash.Add("ADRESSTYPEN", ml.ml_string(1872, "Adresstypen"));
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    // Both events are owned by longer-lived objects (a static event and the main
                    // form), so without unsubscribing they would keep this list reachable and keep
                    // calling it.
                    GBControl.Saved -= new EventHandler(Adresse_Saved);
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= new EventHandler(AuftragFilterCombobox_SelectedIndexChanged);
                }

                base.Dispose(disposing);
            }

            /// <summary>
            /// Keeps only comma-separated parts that parse as int and rejoins them; for example "
            /// 4, x,7" gives "4,7", and null or empty input gives an empty string.
            /// </summary>
            private static string ToIdList(string ids)
            {
                var result = new List<string>();
                foreach (string part in (ids ?? string.Empty).Split(','))
                {
                    int id;
                    if (int.TryParse(part.Trim(), out id))
                        result.Add(id.ToString());
                }

                return string.Join(",", result);
            }

            /// <summary>
            /// Loads the rows through the base class, keeps them as gesichertesDataSet, and shows a
            /// grouped copy with helper columns in the grid.
            /// </summary>
            public override void SetSelect(SelectEventArgs e)
            {
                DataTable dtAdresstyp = new DataTable();
                // Erstmal holen wir uns die Sortierung aller Adresstypen
                using (OleDbDataAdapter oleDA = GBDB.Instance.CreateDataAdapter("SELECT id, sortierung FROM GBAdresstyp ORDER BY id"))
                {
                    oleDA.Fill(dtAdresstyp);
                }

                // Maps address type id to its sort position; Hashtable.Add throws if an id appears
                // twice.
                Hashtable sortierung = new Hashtable();
                foreach (DataRow dr in dtAdresstyp.Rows)
                    sortierung.Add(dr["id"], dr["sortierung"]);

                ds = null;
                if (e.ElementTyp == "Adresse")
                {
                    // Detaching before attaching keeps a single subscription across repeated
                    // SetSelect calls; a filter change then calls Requery.
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged -= new EventHandler(AuftragFilterCombobox_SelectedIndexChanged);
                    GEObüroMain.gbform.AuftragFilterCombobox.SelectedIndexChanged += new EventHandler(AuftragFilterCombobox_SelectedIndexChanged);
                    where = GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("#Auftrag", true, false);
                }

                // The sort is cleared before loading; the grouped table gets "_sortierung" as its
                // sort at the end.
                defaultSort = "";
                base.SetSelect(e);
                gesichertesDataSet = ds;
                // The copy is grouped and shown, while ds itself stays unchanged as the saved
                // original.
                DataTable dtTemp = ds.Tables[0].Copy();

                this.addColumns(dtTemp);

                if (this.addGemarkungsUndHauptauftragsAdressen && e.ElementTyp == "Auftrag")
                {
                    string x = e.ElementId;
                    //Auftragsiden und alle Abschnitte
                    if (Zusammenfassung && !this.IsAuftragsProjekt)
                    {
                        // In a summary that is not a project, the order id is widened to the order
                        // plus all its sections, for example "5" becomes the CSV of 5 and its
                        // section ids.
                        x = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(int.Parse(e.ElementId));
                    }

                    // Constraints are cleared because the rows appended below can repeat keys that
                    // are already in the copied table.
                    dtTemp.Constraints.Clear();
                    // Gemarkung addresses come in with _readonly true and _ÜbergeordneterAuftrag
                    // false; {0} is filled by string.Format below.
                    string cmdGM = @";
SELECT GBAuftragGemarkung.#Auftrag,GBLinkGemarkungAdresse.#Adresse,#Adresstyp
, GBLinkGemarkungAdresse.Bemerkung
,cast (1 as Bit) _readonly
,cast(0 as Bit) _ÜbergeordneterAuftrag 
FROM GBAuftragGemarkung 
join GBLinkGemarkungAdresse on GBAuftragGemarkung.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung 
where GBAuftragGemarkung.#Auftrag in ({0})";

                    if (!this.IsAuftragsProjekt)
                    {
                        // The main-order part uses interpolation, which runs before string.Format,
                        // and only matches orders with a non-null Abschnitt; its rows come in with
                        // _ÜbergeordneterAuftrag true.
                        cmdGM += $@"
union 
select GBAuftragAdresse.#Auftrag,GBAuftragAdresse.#Adresse,GBAuftragAdresse.#Adresstyp
,GBAuftragAdresse.Bemerkung
,cast (1 as Bit) _readonly
,cast(1 as Bit) _ÜbergeordneterAuftrag 
from GBAuftragAdresse 
where #Auftrag in (select #Auftrag#Hauptauftrag from GBAuftrag where ID in ({ToIdList(e.ElementId)}) and Abschnitt is not null)";
                    }

                    // Both id lists pass through ToIdList, so only integer ids reach the SQL text.
                    cmdGM = string.Format(cmdGM, ToIdList(x));
                    using (OleDbDataAdapter oleDA2 = GBDB.Instance.CreateDataAdapter(cmdGM))
                    {
                        oleDA2.Fill(dtTemp);
                    }
                }

                this.gruppiereAdressen(dtTemp, sortierung, e.ElementTyp);
                dtTemp.AcceptChanges();
                // After grouping, #adresstyp may be empty, while every row must carry an
                // Adresstypen value.
                dtTemp.Columns["#adresstyp"].AllowDBNull = true;
                dtTemp.Columns["Adresstypen"].AllowDBNull = false;
                ds = new DataSet();
                ds.Tables.Add(dtTemp);
                // Existing table styles are disposed and cleared so setDataSource creates new
                // styles for the grouped columns.
                if (this.Grid.TableStyles.Count != 0)
                {
                    foreach (DataGridTableStyle tableStyles in this.Grid.TableStyles)
                        tableStyles.Dispose();
                    this.Grid.TableStyles.Clear();
                }
                // New rows get int.MaxValue, so they sort after every row with a known type order.
                dtTemp.Columns["_sortierung"].DefaultValue = int.MaxValue;
                setDataSource(dtTemp);
                dtTemp.DefaultView.Sort = this.defaultSort = "_sortierung";
                new PrüfeAdresseAufKreditwürdigkeitBeiKostenträger();

                // The check is set up only when the list is not shown for an order; its actions
                // are marshalled to the UI thread through BeginInvoke.
                if (this._currentelem.ElementTyp != "Auftrag")
                {
                    new PrüfeAufNochVerwendeteAdressen(
                        CoreFactory.CreateUserCommunicatorLazy(),
                        action =>
                        {
                            this.BeginInvoke(action);
                        });
                }
            }

            private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
            {
                this.Requery();
            }

            /// <summary>
            /// Adds the helper columns: Adresstypen holds the folded types, _sortierung the type
            /// order, _readonly the lock flag and _NasRow a row reference.
            /// </summary>
            private void addColumns(DataTable table)
            {
                table.Columns.Add("Adresstypen", typeof(Adresstyp));
                table.Columns.Add("_sortierung", typeof(int));
                table.Columns.Add("_readonly", typeof(bool));
                table.Columns.Add("_NasRow", typeof(DataRow)).AllowDBNull = true;
            }

            /// <summary>
            /// The table is sorted by the grouping key, then the second id, then type order, and
            /// each row is merged into the previous kept row while their key fields match.
            /// </summary>
            private void gruppiereAdressen(DataTable table, Hashtable sortierungHash, string elementTyp)
            {
                foreach (DataRow row in table.Rows)
                    row["_sortierung"] = sortierungHash[row["#Adresstyp"]];
                // Viewed from an address the key is #Auftrag, otherwise it is #Adresse; the other
                // id becomes the second sort field.
                string field1 = elementTyp == "Adresse" ? "#Auftrag" : "#Adresse";
                string field2 = !(elementTyp == "Adresse") ? "#Auftrag" : "#Adresse";
                table.DefaultView.Sort = field1 + ", " + field2 + ", _sortierung";
                DataRow dataRow = null;
                for (int index = 0; index < table.DefaultView.Count; ++index)
                {
                    DataRow row = table.DefaultView[index].Row;
                    // A row is merged when field1 and _readonly match and, in a project, #Auftrag
                    // matches too; for example rows (Adresse 7, type 2, "a") and (Adresse 7, type
                    // 5, "b") become one row with types 2 and 5 and Bemerkung "a b".
                    if (dataRow != null && dataRow[field1].Equals(row[field1]) && (!this.IsAuftragsProjekt || dataRow["#Auftrag"].Equals(row["#Auftrag"])) && dataRow["_readonly"].Equals(row["_readonly"]))
                    {
                        ((Adresstyp)dataRow["Adresstypen"]).Add((int)row["#Adresstyp"]);
                        string str = row["Bemerkung"].ToString();
                        if (str.Length > 0)
                        {
                            if (dataRow["Bemerkung"].ToString().Length > 0)
                                str = " " + str;
                            dataRow["Bemerkung"] = dataRow["Bemerkung"].ToString() + str;
                        }
                        // The deleted row drops out of the DefaultView, so the index steps back to
                        // avoid skipping the next row.
                        row.Delete();
                        --index;
                    }
                    else
                    {
                        dataRow = row;
                        // Both columns are made writable first because the kept row's values are
                        // overwritten below.
                        dataRow.Table.Columns["Adresstypen"].ReadOnly = dataRow.Table.Columns["Bemerkung"].ReadOnly = false;
                        dataRow["Adresstypen"] = (object)new Adresstyp((int)row["#Adresstyp"], AdressTypenCheckComboBox);
                        dataRow["Bemerkung"] = row["Bemerkung"];
                    }
                }

                // Accepting the changes removes the merged rows and marks the folded values as
                // unchanged.
                table.AcceptChanges();
            }

            /// <summary>
            /// A row with _readonly true is locked in every column except the address-type column;
            /// a row from the main order is locked in that column too.
            /// </summary>
            protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
            {
                if ((row != null) && (!(cs is AdressTypGruppeColumn) || row.DataView.Table.Columns.Contains("_ÜbergeordneterAuftrag") &&
                    row["_ÜbergeordneterAuftrag"].Equals(true)) && (row.DataView.Table.Columns.Contains("_readonly") && row["_readonly"].Equals(true)))
                    return true;
                return base.isReadOnly(cs, row);
            }

            /// <summary>
            /// Rows whose #Adresse is -10 or lower were picked from searched addresses in the combo
            /// box and are not yet stored.
            /// </summary>
            private void SaveNewAdressen()
            {
                var newAdressen = ds.Tables[0].Select("[#Adresse] <= -10");
                if (newAdressen.Length > 0)
                {
                    IAdressWortIndexCreator adressWortIndexGenerator = new AdressenWortIndexGenerator(GBDB.Instance, new AdressNormalisierer());
                    AuftragsFlurstücksdatenWriter auftragsFlurstücksdatenWriter = new AuftragsFlurstücksdatenWriter(GBDB.Instance, adressWortIndexGenerator);
                    var adressenToSave = new List<DataRow>();
                    // All searched items are loaded so GetItem can resolve each negative id to its
                    // address row.
                    adressComboBox.LoadAllSearchedItems();
                    foreach (var adresseRow in newAdressen)
                    {
                        if (adresseRow.RowState != DataRowState.Deleted)
                        {
                            var gefundeneAdresse = adressComboBox.GetItem(adresseRow["#Adresse"]).Tag as DataRow;
                            // Each combo-box address row is inserted only once, even if several
                            // grid rows refer to it.
                            if (gefundeneAdresse != null && !adressenToSave.Contains(gefundeneAdresse))
                                adressenToSave.Add(gefundeneAdresse);
                        }
                    }

                    if (adressenToSave.Count > 0)
                    {
                        auftragsFlurstücksdatenWriter.InsertAdressen(adressenToSave.ToArray(), GBForm.UserID);
                        // After the insert, negative ids in the grid rows are replaced with the
                        // __Adresse value of the same combo-box row.
                        foreach (DataRowView dataRowView in ((CurrencyManager)Grid.CurrencyManager).List)
                        {
                            if (dataRowView.Row.RowState != DataRowState.Deleted && (int)dataRowView["#Adresse"] < -1)
                            {
                                FlurstücksDataSet.AdressenRow gefundeneZeile = (FlurstücksDataSet.AdressenRow)(adressComboBox.GetItem(dataRowView["#Adresse"]).Tag);
                                dataRowView["#Adresse"] = gefundeneZeile.__Adresse;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Expands each folded grid row into gesichertesDataSet, drops rows no longer produced,
            /// and saves that data set through the base class.
            /// </summary>
            public override void SaveChanges()
            {
                this.SaveNewAdressen();
                var dataRowList = new ArrayList();
                var adressTypenCheckComboBox = new AdressTypenCheckComboBox();
                // The list of addresses to un-archive is built only when the element is an order.
                ArrayList arrayList = this._currentelem.ElementTyp == "Auftrag" ? new ArrayList() : null;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (arrayList != null)
                    {
                        DataRowState rowState = row.RowState;
                        // An address counts as new to the order when its row was added, or when
                        // the row was modified and its #Adresse differs from the original value.
                        if (rowState == DataRowState.Added
                            || rowState == DataRowState.Modified && !row["#Adresse", DataRowVersion.Original].Equals(row["#Adresse"]))
                            arrayList.Add(row["#Adresse"]);
                    }

                    if (row.RowState != DataRowState.Deleted)
                    {
                        bool aufHaupt = false;
                        object obj = false;
                        if (this._currentelem.ElementTyp == "Auftrag" && this.AddGemarkungsUndHauptauftragsAdressen)
                            obj = row["_ÜbergeordneterAuftrag"];
                        // Main-order rows are skipped; only rows whose _ÜbergeordneterAuftrag is
                        // false or DBNull are written back, and every row passes when no such
                        // column is read.
                        if (aufHaupt.Equals(obj) || obj is DBNull)
                        {
                            string s = row["Adresstypen"].ToString();
                            if (s.Length > 0)
                            {
                                // The string form of the Adresstyp value is split on whitespace
                                // and each piece parsed as a type id; int.Parse throws on a
                                // non-numeric piece.
                                string[] strArray = s.Split();
                                bool flag2 = false;
                                for (int index = 0; index < strArray.Length; ++index)
                                {
                                    string text = strArray[index];
                                    // Hidden address types are not written back, so their stored
                                    // rows fall to the delete step below.
                                    if (!adressTypenCheckComboBox.IsHiddenAdressTyp(int.Parse(text)))
                                    {
                                        DataRow[] dataRowArray = gesichertesDataSet.Tables[0].Select(string.Format("[#Adresstyp]={0} AND [#Auftrag]={1} AND [#Adresse]={2}", text, row["#Auftrag"], row["#Adresse"]));
                                        DataRow dataRow;
                                        // An existing row for the same type, order and address is
                                        // reused, otherwise a new one is added; for example types
                                        // "2 5" of address 7 on order 3 give rows (2,3,7) and
                                        // (5,3,7).
                                        if (dataRowArray.Length == 0)
                                        {
                                            dataRow = gesichertesDataSet.Tables[0].NewRow();
                                            dataRow["#Adresstyp"] = (object)int.Parse(text);
                                            dataRow["#Auftrag"] = row["#Auftrag"];
                                            dataRow["#Adresse"] = row["#Adresse"];
                                            gesichertesDataSet.Tables[0].Rows.Add(dataRow);
                                        }
                                        else
                                        {
                                            dataRow = dataRowArray[0];
                                        }

                                        dataRowList.Add((object)dataRow);
                                        // Only the first kept type receives the Bemerkung; the
                                        // others get DBNull, so the joined remark is not repeated.
                                        if (!flag2)
                                        {
                                            dataRow["Bemerkung"] = row["Bemerkung"];
                                            flag2 = true;
                                        }
                                        else
                                            dataRow["Bemerkung"] = DBNull.Value;
                                    }
                                }
                            }
                        }
                    }
                }

                if (arrayList != null && arrayList.Count > 0)
                {
                    // Addresses newly linked to the order are set back to not archived.
                    string cmdText = "UPDATE GBAdresse SET Archiviert=0, Datum_archiviert=NULL WHERE ID IN({0});";
                    cmdText = string.Format(cmdText, GBDB.GetIdAuflistung((int[])arrayList.ToArray(typeof(int))));
                    GBDB.Instance.CreateCommand(cmdText).ExecuteNonQuery();
                }

                // Any original row not produced from the current grid, such as a removed address
                // or a dropped type, is deleted before saving.
                foreach (DataRow row in gesichertesDataSet.Tables[0].Rows)
                {
                    if (!dataRowList.Contains(row))
                        row.Delete();
                }

                // The base save runs on the expanded original set rather than the grouped copy.
                ds = gesichertesDataSet;
                base.SaveChanges();
                this._bm = null;
            }



            protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
            {
                // Until the grouped table with its Adresstypen column is the source, no column
                // gets a style.
                if (!c.Table.Columns.Contains("Adresstypen"))
                    return null;
                switch (c.ColumnName)
                {
                    case "Adresstypen":
                        cs = base.CreateColumnStyle(c, (CustomDataGridColumnStyle)adressTypGruppeColumnStyle);
                        cs.Control.DoubleClick += new EventHandler(Control_DoubleClick);
                        // The grouped type column uses the shared AdressTypGruppeColumn instance
                        // and a fixed width of 100.
                        cs.Width = 100;
                        break;
                    case "Bemerkung":
                        cs = base.CreateColumnStyle(c, cs);
                        break;
                    // The #Adresstyp column is not passed through base.CreateColumnStyle; the
                    // incoming style is returned as given.
                    case "#Adresstyp":
                        break;
                    default:
                        cs = base.CreateColumnStyle(c, cs);
                        break;
                }
                if (c.ColumnName == "#Adresse" && cs != null)
                {
                    adressComboBox = (GBComboBoxAdresse)cs.Control;
                    adressComboBox.DoubleClick += new EventHandler(Adresse_DoubleClick);
                }

                return cs;
            }

            /// <summary>
            /// A double-click on the type column raises OnSelected with element type "Adresstyp"
            /// and id 1.
            /// </summary>
            private void Control_DoubleClick(object sender, EventArgs e)
            {
                this.OnSelected(new SelectEventArgs("Adresstyp", 1));
            }

            /// <summary>
            /// Acts only when no address is selected: it opens the address form in new mode and
            /// waits for its Saved event.
            /// </summary>
            private void Adresse_DoubleClick(object sender, EventArgs e)
            {
                if (adressComboBox.SelectedValue == null)
                {
                    DataRowView current = ((CurrencyManager)Grid.CurrencyManager).Current as DataRowView;
                    // A detached current row is the grid's pending new row; Adresse_Saved uses
                    // this flag to add a row before writing the id.
                    addnew = current.Row.RowState == DataRowState.Detached;
                    var formDetail = GEObüroMain.gbform.ShowMdiForm("Adresse");
                    if (formDetail != null)
                    {
                        formDetail.ObjektController.OnNeu();
                        // Removing before adding keeps one Saved subscription when the
                        // double-click repeats.
                        GBControl.Saved -= new EventHandler(Adresse_Saved);
                        GBControl.Saved += new EventHandler(Adresse_Saved);
                    }
                }
            }

            /// <summary>
            /// Ignores saves while this list is hidden or from a sender that is not GBAdresse, and
            /// unsubscribes after the first accepted save.
            /// </summary>
            private void Adresse_Saved(object sender, EventArgs e)
            {
                if (!this.Visible)
                {
                    return;
                }
                if (!(sender is GBAdresse obj))
                {
                    return;
                }

                GBControl.Saved -= new EventHandler(Adresse_Saved);
                Action invok = () =>
                {
                    if (addnew)
                        this.Addnew();
                    (this.Grid.CurrencyManager.Current as DataRowView)["#Adresse"] = (object)Convert.ToInt32(obj.CurrentElem.ElementId);
                    this.FindForm().Activate();

                    SendKeys.Send("{TAB}");
                };
                this.BeginInvoke(invok);
            }

            /// <summary>
            /// Returns an empty array outside a FormDetail, null when the object control is missing
            /// or read-only, and otherwise the single Express-Schriftverkehr item.
            /// </summary>
            protected override MenuItem[] CreateMenu(DataRow currentRow)
            {
                FormDetail findForm = this.FindForm() as FormDetail;
                if (findForm == null)
                    return new MenuItem[0];
                GBObjekt objektControl = findForm.ObjektControl as GBObjekt;
                if (objektControl == null || objektControl.ReadOnly)
                    return null;
                return new MenuItem[1]
                {
             new ContextMenuItem(ml.ml_string(353, "Express-Schriftverkehr"), Icons16.Print_All_Pages_16x16, Shortcut.None, new EventHandler (this.menuMultiSchriftverkehr_Click))
                };
            }

            /// <summary>
            /// The order id comes from the element when it is a single order, otherwise from the
            /// row; for example element Auftrag "12" gives 12, while "12,13" uses the row's
            /// #Auftrag.
            /// </summary>
            private Tuple<int, int, string> GetAuftragAdresseAdresstypFromIndex(DataView dv, int pos)
            {
                int xauftrag;
                if (CurrentElem.ElementTyp == "Auftrag" && !CurrentElem.ElementId.Contains(","))
                {
                    xauftrag = Convert.ToInt32(CurrentElem.ElementId);
                }
                else
                {
                    xauftrag = Convert.ToInt32(dv[pos]["#Auftrag"]);
                }

                // The address id comes from the element unless the element is an order, in which
                // case it comes from the row.
                int xadresse = (CurrentElem.ElementTyp != "Auftrag") ? Convert.ToInt32(CurrentElem.ElementId) : Convert.ToInt32(dv[pos]["#Adresse"]);
                string xadresstyp = this.adressTypGruppeColumnStyle.GetDisplayValue(pos).ToString();
                var currentData = new System.Tuple<int, int, string>(xauftrag, xadresse, xadresstyp);
                return currentData;
            }

            private void menuMultiSchriftverkehr_Click(object sender, EventArgs e)
            {
                var adressenmArten = new List<Tuple<int, int, string>>();
                // Every selected grid row is collected; with no selection the current row is used
                // instead.
                DataView dataView = (DataView)DataGrid.CurrencyManager.List;
                for (int i = 0; i < dataView.Count; i++)
                {
                    if (this.DataGrid.IsSelected(i))
                    {
                        adressenmArten.Add(GetAuftragAdresseAdresstypFromIndex(dataView, i));
                    }
                }

                if (adressenmArten.Count == 0)
                {
                    adressenmArten.Add(GetAuftragAdresseAdresstypFromIndex(dataView, DataGrid.CurrencyManager.Position));
                }

                if (adressenmArten.Count > 0)
                {
                    FormDetail formDetail = this.FindForm() as FormDetail;
                    // Pending changes are saved first, and a failed save cancels the dialog.
                    if (formDetail != null && !formDetail.SaveChanges(true))
                    {
                        return;
                    }

                    FormExpressSchriftverkehr formExpressSchriftverkehr = new FormExpressSchriftverkehr(adressenmArten);
                    formExpressSchriftverkehr.ShowDialog();
                    formExpressSchriftverkehr.BringToFront();
                }
                else
                {
                    ErrorMessage(ml.ml_string(2193, "keine Zeilen ausgewählt"));
                }
            }
            public partial class Adresstyp : IComparable
            {
                private readonly List<int> l;
                private readonly AdressTypenCheckComboBox cbo;

                public Adresstyp(int typ, AdressTypenCheckComboBox cbo)
                {
                    // The list starts with one type, and Add appends further ids in merge order
                    // without removing duplicates.
                    this.l = new List<int>();
                    this.l.Add(typ);
                    this.cbo = cbo;
                }

                public void Add(int typ)
                {
                    this.l.Add(typ);
                }
            }
        }
    }
}
