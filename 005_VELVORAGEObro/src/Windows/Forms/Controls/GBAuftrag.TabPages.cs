/*
 * Holds the per-order logic of the order control: saving helpers for storage location, project and
 * new orders, pushing changed master data into sections, tab switching with access rights, and
 * drag-and-drop import of files and mails. The master-data checks compare the Original and Current
 * versions of the first row in ds, so they only mean something between loading and AcceptChanges.
 * Switching tabs first tries to save through FormDetail, then runs a per-page action from
 * dictPageSelection that lazily creates the page control, applies read-only and summary state, and
 * loads it for the current element. The estimate list, fixed price and completion fields keep each
 * other in sync through event handlers.
 */
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.BL;
using VELVORA.Core.Collections;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Provider;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Data;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.IO;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ManagementCockpit.Forms;
using VELVORA.GEObüro.Reports;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using CheckState = System.Windows.Forms.CheckState;
using CollectionBase = System.Collections.CollectionBase;
using GEO = VELVORA.GEObüro;
using ml = VELVORA.GEObüro.ML.ml;
using Point = System.Drawing.Point;

#pragma warning disable 1591

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
        /// <summary>
        /// Logs the order's storage location change. Logging always happens, with the remark from
        /// the dialog or an empty one when no remark prompt is configured.
        /// </summary>
        private void SaveLagerort(DataRow r)
        {
            // A non-integer value, such as DBNull when no storage location is set, yields a
            // Lagerort built with the parameterless constructor instead of one loaded by ID.
            var lagerort = r["#lagerort"] is int lagerortId ? new GEO.Data.Lagerort(lagerortId) : new GEO.Data.Lagerort();
            using (var bemerkungsForm = new BemerkungsForm())
            {
                if (GEObüroMain.GBEinstellungen.LagerortBemerkungEingeben)
                {
                    bemerkungsForm.ShowDialog(FindForm());
                }
                // The form is created even when it is not shown, so its text box is read either
                // way and normally gives an empty remark.
                var bemerkung = bemerkungsForm.TextBox.Text as string ?? string.Empty;
                lagerort.Log((int)r["ID"], bemerkung);
            }
        }

        /// <summary>
        /// Moves every order whose ID comes from tree.GetIDs() to the same project as this row,
        /// leaving the row itself to the normal save.
        /// </summary>
        private void SaveProjekt(DataRow r)
        {
            // Anything that is not an int, such as DBNull, becomes the SQL literal null, so
            // clearing the project clears it on the other orders too.
            var projekt = r["#Projekt"] is int projektId ? projektId.ToString() : "null";
            var query = string.Format("update GBAuftrag set #Projekt={0} where ID in ({1}) and ID!={2}", projekt, tree.GetIDs(), r["ID"]);
            connector.ExecuteNonQuery(query);
            // The main-order link is cleared on the current row once the project assignment has
            // been spread.
            r["#Auftrag#Hauptauftrag"] = DBNull.Value;
        }

        /// <summary>
        /// Runs the Betreff check only when that column differs between its Original and Current
        /// versions.
        /// </summary>
        private void VerifyBetreff()
        {
            if (!HasFieldChanged("Betreff"))
            {
                return;
            }

            VerifyBetreffText(stammdatenControl.memoEditBetreff.Text);
        }

        private void VerifyBetreffText(string text)
        {
            var betreffVerifier = new VELVORA.GEObüro.Auftrag.Forms.BetreffVerifier(CoreFactory.CreateUserCommunicatorLazy(this));
            betreffVerifier.Verify(text);
        }

        /// <summary>
        /// Prepares a freshly created order for saving. The company comes from its Auftragsart, and
        /// the order number is drawn from that type's number sequence.
        /// </summary>
        private void SaveAuftragNeu(GEObüro.BL.Auftragsart auftragsart, DataRow r)
        {
            int auftragsart_ = (int)r["#Auftragsart"];

            string query = "SELECT #Firma FROM GBAuftragsart WHERE ID=" + auftragsart_;
            // Example: an Auftragsart with ID 7 whose #Firma is 3 writes 3 into the new order's
            // #Firma.
            r["#Firma"] = connector.ExecuteScalar<int>(query);

            VELVORA.GEObüro.Contracts.DAL.AuftragsnummerDaten dtAuftragsnr = auftragsart.GetAuftragsnummerDaten(auftragsart_);
            // When no numbering data exists for the Auftragsart, Nummer stays as entered and no
            // counter is advanced.
            if (dtAuftragsnr != null)
            {
                r["Nummer"] = dtAuftragsnr.Nummer;
                // The counter is advanced before saveChanges, so the reserved number moves on even
                // if the later save fails.
                auftragsart.IncrementAuftragsnummer(dtAuftragsnr.AuftragsartId, dtAuftragsnr.Inkrement, dtAuftragsnr.NächsteNummer);
            }

            // Saving must come first, because the new record's real ID only exists after the
            // insert.
            saveChanges();
            //in der Adresstabelle steht die erste ID drinnen. Da diese ID bei einem neuen Auftrag nicht mehr stimmt, wird Sie vom Datensatz überschrieben
            AuftragUserdaten.SetID((int)r["ID"]);
        }

        /// <summary>
        /// Compares only the first row of the first table. It returns false when ds is null or has
        /// no tables or rows, which keeps callers from failing on an empty data set.
        /// </summary>
        private bool HasFieldChanged(string fieldName)
        {
            // Uses Equals rather than ==, so two DBNull values count as unchanged, and boxed
            // numbers of equal value and type count as equal.
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && !ds.Tables[0].Rows[0][fieldName, DataRowVersion.Original].Equals(ds.Tables[0].Rows[0][fieldName, DataRowVersion.Current]);
        }

        /// <summary>
        /// Columns treated as master data that sections may share with their order. ObjektName
        /// supplies a column name at run time, not a literal.
        /// </summary>
        private string[] GetStammspalten()
        {
            return new string[] { "Nummer", ObjektName, "Lage", "Gebäudewert", "Bodenwert", "Betreff", "gesperrt_seit", "TechnikPfad", "Korrespondenznr", "Rechtswert", "Hochwert", "Nebenkosten", "Festpreis", "Erledigungsgrad", "Notizen", "Normalherstellungskosten", "WMSName", "#Projekt", "#Auftragsart", "#Mitarbeiter#verantwortlich", "#Lagerort", "#Stundensatz", "#Adresse#Schätzung", "#Firma" };
        }

        /// <summary>
        /// Copies changed master data from the order into its sections after asking the user. A
        /// section field is overwritten only where it still holds the order's old value.
        /// </summary>
        private void SetStammdatenToAbschnitte(DataRow auftragRow, System.Collections.Generic.IEnumerable<string> abschnittIds)
        {
            var columnNames = GetStammspalten();
            // HasVersion is checked first because reading the Original version of a row without
            // one, such as a newly added row, throws.
            var hasStammdatenChanged = auftragRow.HasVersion(DataRowVersion.Original) &&
                                        columnNames.Any(fieldName => HasFieldChanged(fieldName));

            if (System.Linq.Enumerable.Count(abschnittIds) > 0)
            {
                // User-data changes alone also trigger the prompt, even when no master-data column
                // changed.
                if (hasStammdatenChanged || AuftragUserdaten.HasChanges())
                {
                    string query = "select * from GBAuftrag where ID in (" + string.Join(",", abschnittIds) + ")";
                    using (var da = connector.CreateDataAdapter(query, d => new CommandBuilder(d)))
                    {
                        // AddWithKey loads the primary key so the CommandBuilder can generate the
                        // UPDATE used by da.Update.
                        da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                        var dt = new System.Data.DataTable();
                        da.Fill(dt);

                        if (dt.Rows.Count > 0)
                        {
                            // The default button is No, so pressing Enter keeps the sections
                            // unchanged.
                            var antwort = System.Windows.Forms.MessageBox.Show(this, "Sollen die geänderten Auftragsdaten in die Abschnitte übernommen werden? Es werden nur identische Daten geändert.", "Auftrag bearbeiten", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                            if (antwort == System.Windows.Forms.DialogResult.Yes)
                            {
                                try
                                {
                                    foreach (var fieldName in columnNames.Where(f => HasFieldChanged(f)))
                                    {
                                        var oldValue = auftragRow[fieldName, System.Data.DataRowVersion.Original];
                                        var newValue = auftragRow[fieldName, System.Data.DataRowVersion.Current];
                                        // Example: old Lage "Nord" and new "Süd". Sections still
                                        // holding "Nord" become "Süd", while a section holding
                                        // "Ost" keeps its own value.
                                        foreach (var row in dt.Select().Where(row => row[fieldName].Equals(oldValue)))
                                        {
                                            row[fieldName] = newValue;
                                        }
                                    }

                                    da.Update(dt);
                                }
                                catch (Exception e)
                                {
                                    ErrorMessage(string.Format("Während der Änderung der Abschnitte ist ein Fehler aufgetreten\n{0}", e.Message));
                                    // The error is shown to the user and then rethrown, so the
                                    // caller's save is not treated as successful.
                                    throw e;
                                }
                            }
                            else if (antwort == System.Windows.Forms.DialogResult.Cancel)
                            {
                                // Cancel aborts the whole save through this exception. No, by
                                // contrast, only skips updating the sections.
                                throw new System.OperationCanceledException("Abbruch durch den Benutzer");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the base command builder and adds WMSName to its ColumnExceptions before the
        /// adapter uses it.
        /// </summary>
        protected override CommandBuilder createCommandBuilder(OleDbDataAdapter da)
        {
            var commandBuilder = base.createCommandBuilder(da);
            commandBuilder.ColumnExceptions.Add("WMSName");
            return commandBuilder;
        }

        /// <summary>
        /// Forwards the control's ReadOnly state to the user-data part, the XRechnung property grid
        /// and the information layout.
        /// </summary>
        private void setReadOnly()
        {
            AuftragUserdaten.ReadOnly = ReadOnly;
            stammdatenControl.propertyGridControlXRechnung.Enabled = !ReadOnly;
            layoutControlInformation.Enabled = !ReadOnly;
        }

        #region Datensatzklasse

        /// <summary>
        /// Paste handling. A GEOgraf ASCII clipboard entry sets the order coordinates, and anything
        /// else falls through to the normal paste.
        /// </summary>
        public override bool OnEinfuegen()
        {
            if (Clipboard.ContainsData("GEOgraf.ASCII"))
            {
                var clipboardStream = Clipboard.GetData("GEOgraf.ASCII");
                if (clipboardStream is MemoryStream)
                {
                    var asciiEncoding = new ASCIIEncoding();
                    var data = asciiEncoding.GetString((clipboardStream as MemoryStream).ToArray());

                    // Splitting on both newline characters with RemoveEmptyEntries handles CRLF
                    // and LF line ends alike.
                    foreach (var line in data.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (line.StartsWith("BoBo"))
                        {
                            // Splitting with a null separator splits on whitespace. Fields 1 to 4
                            // are then parsed with the invariant culture, so a dot is the decimal
                            // separator.
                            var entries = line.TrimEnd().Split(null as char[]);
                            if (entries.Length >= 5)
                            {
                                var re = Convert.ToDouble(entries[1], CultureInfo.InvariantCulture);
                                var rw = Convert.ToDouble(entries[2], CultureInfo.InvariantCulture);
                                var ho = Convert.ToDouble(entries[3], CultureInfo.InvariantCulture);
                                var hu = Convert.ToDouble(entries[4], CultureInfo.InvariantCulture);
                                // Each coordinate is the mean of two fields. For fields 100 200
                                // 300 400, Rechtswert is (100+300)/2 = 200 and Hochwert is
                                // (200+400)/2 = 300.
                                ViewModel.Auftrag.Rechtswert = (re + ho) / 2;
                                ViewModel.Auftrag.Hochwert = (rw + hu) / 2;
                                // The first matching line ends the paste and skips
                                // base.OnEinfuegen. If no line matches, the base paste still runs.
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                if (stammdatenControl.textEditRechtswert.EditorContainsFocus)
                {
                    // Clipboard text pasted into a coordinate editor has its decimal point
                    // replaced by a comma before the base paste inserts it.
                    stammdatenControl.textEditRechtswert.ReplacePunktInClipboardKoordinateByKomma();
                }
                else if (stammdatenControl.textEditHochwert.EditorContainsFocus)
                {
                    stammdatenControl.textEditHochwert.ReplacePunktInClipboardKoordinateByKomma();
                }
            }

            return base.OnEinfuegen();
        }

        /// <summary>
        /// Rights depend on the active tab. The first tab uses the base right, and other tabs use
        /// the right registered under the control name plus a page name.
        /// </summary>
        public override VELVORA.GEObüro.Contracts.IGBZugriffsrecht GetZugriffsrecht()
        {
            var recht = base.GetZugriffsrecht();
            var baseRecht = recht;

            if (tab.SelectedTabPageIndex > 0)     //bei MultitabpageIndex = 0 ist der Stammdatentakb der rechte aus der base.GetZugriffsrecht()
            {
                var page = tab.SelectedTabPage;
                var pageName = GetTabPageName(page);

                // These two pages use fixed right names instead of the name returned by
                // GetTabPageName.
                if (tab.SelectedTabPage == TechnDaten)
                {
                    pageName = "TechnDaten";
                }
                else if (tab.SelectedTabPage == Geograf)
                {
                    pageName = "GEOgraf";
                }

                // The right from Clone is adjusted, so Neu and Verschmelzen follow the base right
                // whichever tab is active.
                recht = GEObüroMain.getZugriffsRecht(Name + "_" + pageName, true).Clone() as IGBZugriffsrecht;
                recht.Neu = baseRecht.Neu;
                recht.Verschmelzen = baseRecht.Verschmelzen;
            }
            return recht;
        }

        /// <summary>
        /// Before a tab switch, pending changes are saved through the form detail. A
        /// CancelException from that save cancels the switch, so the user stays on the unsaved
        /// page.
        /// </summary>
        void Tab_SelectedPageChanging(object sender, LayoutTabPageChangingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }
            try
            {
                var ea = new CancelEventArgs();
                FormDetail.TryToSaveChangesByFormDetail(ParentForm, ea);
            }
            catch (CancelException)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Loads the newly selected page. Nothing happens while no element is selected, for the
        /// placeholder element "-1", or when no page is selected.
        /// </summary>
        protected override void tab_SelectedIndexChanged(object sender, EventArgs e)
        {
            base.tab_SelectedIndexChanged(sender, e);
            if (CurrentElem == null) { return; }
            if (CurrentElem.ElementId == "-1") { return; }
            if (tab.SelectedTabPage == null) { return; }

            try
            {
                layoutControl1.BeginUpdate();
                // Deleting is only offered on the first tab.
                deleteable = (tab.SelectedTabPageIndex == 0);

                if (tab.SelectedTabPageIndex > 0 || ViewModel.IsProjektAnsichtActive)
                {
                    var tabPage = (LayoutControlGroup)tab.SelectedTabPage;
                    // Pages without an entry in dictPageSelection fall back to the estimate list
                    // handler.
                    Action action = dictPageSelection.TryGetValue(tabPage, out var foundAction) ? foundAction : () => OnSchätzlisteSelected(tabPage);

                    // A null sender means the call came directly rather than from the tab event,
                    // so the action runs at once. Otherwise BeginInvoke defers it until the tab
                    // change has finished.
                    if (ExecuteFromSetSelect(sender)) { action(); } else { BeginInvoke(action); }
                }
                setBearbeitenMenuRechte();
            }
            finally
            {
                // EndUpdate sits in finally so the layout is always released even when loading a
                // page throws.
                layoutControl1.EndUpdate();
            }
        }

        private bool ExecuteFromSetSelect(object sender)
        {
            return sender == null;
        }

        private void OnControllingIsSelected()
        {
            controllingControl.Controller.Load(CurrentElem.ElementId);
        }

        protected override LayoutControlGroup GetSelectedTabPage()
        {
            return (LayoutControlGroup)tab.SelectedTabPage;
        }

        /// <summary>
        /// Shared loader for grid-list pages. It creates the page control on first use, applies
        /// summary and read-only state, then starts the view model's load for the current element.
        /// </summary>
        private void OnGridListPageIsSelected<TControl, TViewModel>(Lazy<TControl> createControl, LayoutControlGroup tabPage)
            where TControl : Control, IViewModelProvider
            where TViewModel : class
        {
            SuspendDrawing();
            try
            {
                // createControl.Value creates the Lazy control only on its first use. The created
                // flag tells later steps whether this is the first display.
                var (control, created) = CreateOrGetControl(tabPage, createControl.Value);
                var typeControl = (TControl)control;

                SetZusammenfassung();
                SetTabPageReadOnly<TControl, TViewModel>(created, typeControl);

                // The order list is loaded for the single ID selected in the tree and returns
                // early, skipping the multi-object path below.
                if (typeControl is GBAufträgeListe gbAufträgeListe)
                {
                    gbAufträgeListe.SetReadyForLoading();
                    Command.Execute(gbAufträgeListe.ViewModel.LoadCommand, new[] { (int)tree.GetSelectedId() });
                    return;
                }

                if (typeControl.ViewModel is IMultiObjektViewModel multiObjektViewModel)
                {
                    multiObjektViewModel.IsProjektAnsichtActive = ViewModel.IsProjektAnsichtActive;
                    multiObjektViewModel.IsZusammenfassungsAnsichtActive = ViewModel.IsZusammenfassungsAnsichtActive;
                    // ElementId can hold several IDs, which IdConverter turns into the int array
                    // passed to the load command.
                    var ids = IdConverter.ConvertToIntArray(CurrentElem.ElementId);
                    Command.Execute(multiObjektViewModel.LoadCommand, ids);
                }
            }
            finally
            {
                ResumeDrawing();
            }
        }

        /// <summary>
        /// Only freshly created controls are wired, so ReadOnlyChanged gets one handler per control
        /// rather than one per tab visit. The current value is set at once because the event fires
        /// only on later changes.
        /// </summary>
        private void SetTabPageReadOnly<TControl, TViewModel>(bool created, TControl control)
            where TControl : Control, IViewModelProvider
            where TViewModel : class
        {
            if (created && control is IReadOnlyProvider readOnlyProvider)
            {
                ReadOnlyChanged += (_, __) => readOnlyProvider.ReadOnly = ReadOnly;
                readOnlyProvider.ReadOnly = ReadOnly;
            }
        }

        /// <summary>
        /// Recomputes whether the summary view may be enabled for the current tab and applies it
        /// without a specific list.
        /// </summary>
        private void SetZusammenfassung()
        {
            var recht = GetZugriffsrecht() as GBZugriffsrecht;
            var sholdEnableZusammenfassung = ShouldEnableZusammenfassung();
            setZusammenfassung(null, sholdEnableZusammenfassung, recht);
        }

        /// <summary>
        /// Shows the map page for the order's WMS name and coordinates.
        /// </summary>
        private void OnWmsTabPageIsSelected()
        {
            // The change state is taken before initialisation. If the record had no changes,
            // AcceptChanges afterwards discards any changes that filling the map control caused,
            // so merely opening the page does not mark the order as edited.
            var isChanges = DataSet.HasChanges();
            var control = CreateOrGetControl(Grafik, lazyWmsControl.Value).control;

            InitWmsControl((WMSControl)control);

            if (!isChanges)
            {
                DataSet.Tables[0].AcceptChanges();
            }
        }

        /// <summary>
        /// Loads the estimate list. It is registered and initialised only while its Bm is still
        /// null, then always pointed at the current element.
        /// </summary>
        private void OnSchätzlisteSelected(LayoutControlGroup tabPage)
        {
            SuspendDrawing();
            try
            {
                var liste = schätzliste;
                vorbelegen.Enabled = !ReadOnly;

                if (schätzliste.Bm == null)
                {
                    RegisterSettings(liste);
                    InitListe(liste);
                }
                liste.SetSelect(CurrentElem);
            }
            finally
            {
                ResumeDrawing();
            }
        }

        /// <summary>
        /// Registers the list under a fixed path built from its name, so its settings are stored
        /// and restored per list.
        /// </summary>
        private void RegisterSettings(GBXXXListe gbListe)
        {
            controlPathProvider1.Add(gbListe, $"Auftrag.ObjektAuftrag.panel1.tab.{gbListe.Name}.{gbListe.Name}");
        }

        private void InitWmsControl(WMSControl control)
        {
            // Removing the handler before adding it keeps a single subscription however often the
            // page is shown.
            control.SelectedWMSNameChanged -= Control_SelectedWMSNameChanged;
            control.SelectedWMSNameChanged += Control_SelectedWMSNameChanged;
            control.SelectedWMSName = ViewModel.Auftrag.WMSName;
            control.Rechtswert = ViewModel.Auftrag.Rechtswert;
            control.Hochwert = ViewModel.Auftrag.Hochwert;
        }

        /// <summary>
        /// Returns the first control of the selected page as a list, or null when the page is empty
        /// or its first control is not a GBXXXListe.
        /// </summary>
        private GBXXXListe GetGbxxxListe()
        {
            var tabPage = (LayoutControlGroup)tab.SelectedTabPage;
            if (tabPage.Items.Count <= 0)
            {
                return null;
            }
            return FirstControlFrom(tabPage) as GBXXXListe;
        }

        /// <summary>
        /// A map-side WMS choice is written back only with save rights on Auftrag_Grafik and a
        /// writable WMSName, and only when it differs, so no change is recorded for the same value.
        /// </summary>
        private void Control_SelectedWMSNameChanged(object sender, SelectionChangedEventArgs<string> e)
        {
            if (GEObüroMain.getZugriffsRecht("Auftrag_Grafik", true).Speichern.Erlaubt
                && !ViewModel.Auftrag.IsReadOnly("WMSName"))
            {
                if (ViewModel.Auftrag.WMSName != e.Selection.ToString())
                {
                    ViewModel.Auftrag.WMSName = e.Selection.ToString();
                }
            }
        }

        /// <summary>
        /// Connects a list to this order, passes on the project-view state and applies the summary
        /// state for the current tab.
        /// </summary>
        private void InitListe(GBXXXListe gbListe)
        {
            gbListe.Auftrag = this;
            gbListe.IsAuftragsProjekt = ViewModel.IsProjektAnsichtActive;
            var recht = GetZugriffsrecht() as GBZugriffsrecht;
            var sholdEnableZusammenfassung = ShouldEnableZusammenfassung();
            setZusammenfassung(gbListe, sholdEnableZusammenfassung, recht);
        }

        /// <summary>
        /// Needs sections under the selected order, a tab that supports summaries and no project
        /// view. In project view the first check is true, but the last one still makes the result
        /// false.
        /// </summary>
        private bool ShouldEnableZusammenfassung()
        {
            return IsAuftragFürAbschnitteSelected()
                && CanEnableZusammenfassungForSelectedTabPage()
                && !ViewModel.IsProjektAnsichtActive;
        }

        /// <summary>
        /// True in project view, or when at least one child of the selected tree node is a section.
        /// With no selected node and no project view it is false.
        /// </summary>
        private bool IsAuftragFürAbschnitteSelected()
        {
            var result = ViewModel.IsProjektAnsichtActive;
            if (!result && tree.SelectedNode != null)
            {
                foreach (TreeNode child in tree.SelectedNode.Nodes)
                {
                    if (tree.isAbschnitt(child))
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// These pages show data that cannot be summarised over sections, so the summary option
        /// stays off there.
        /// </summary>
        private bool CanEnableZusammenfassungForSelectedTabPage()
        {
            var selectedTabPage = (LayoutControlGroup)tab.SelectedTabPage;
            return selectedTabPage != Grafik
                                    && selectedTabPage != TechnDaten
                                    && selectedTabPage != AuftragGemarkung
                                    && selectedTabPage != LagerortHistorie
                                    && selectedTabPage != Geograf
                                    && selectedTabPage != tabPageControlling;
        }

        /// <summary>
        /// Builds a list by reflection from a tab page name. For example, "tabPageKosten" becomes
        /// "Kosten", and the nested type GBKostenListe is created through its parameterless
        /// constructor.
        /// </summary>
        private GBXXXListe CreateListe(string name)
        {
            name = name.Replace("tabPage", "");
            // GetType() gives the runtime type, so the nested type is looked up on the actual
            // class. GetNestedType returns null when no such type exists, and the chained call
            // then throws.
            var liste = (GBXXXListe)GetType()
                .GetNestedType($"GB{name}Liste")
                .GetConstructor(new Type[0])
                .Invoke(new object[0]);
            liste.Name = name;
            return liste;
        }

        /// <summary>
        /// After the base applies the summary state, the view model is updated and, for the
        /// estimate list, the fixed price and completion editors are locked while the summary is
        /// active.
        /// </summary>
        protected override void setControlsForZusammenfassung(GBXXXListe gbListe, bool enableZusammenfassung, GBZugriffsrecht recht)
        {
            base.setControlsForZusammenfassung(gbListe, enableZusammenfassung, recht);
            ViewModel.IsZusammenfassungsAnsichtActive = IsZusammenfassungAktiv;
            if (gbListe == schätzliste)
            {
                var isZusammenfassungAktiv = ViewModel.IsZusammenfassungsAnsichtActive;
                vorbelegen.Enabled = !isZusammenfassungAktiv;
                checkBoxErledigt.Enabled = checkBoxFestpreis.Enabled = !isZusammenfassungAktiv;
                // Completion is editable only when Erledigt is checked and no summary is shown.
                textboxErledigungsgrad.ReadOnly = isZusammenfassungAktiv || !(bool)checkBoxErledigt.Checked;
                // The fixed-price checkbox shows whether a fixed price is stored. A DBNull value
                // counts as none.
                checkBoxFestpreis.Checked = !(ds.Tables[0].Rows[0]["Festpreis"] is DBNull);
                textboxFestpreis.ReadOnly = isZusammenfassungAktiv || checkBoxFestpreis.CheckState != CheckState.Checked;
                textboxFestpreis.Text = ds.Tables[0].Rows[0]["Festpreis"];
            }
        }

        /// <summary>
        /// Reacts to an Auftragsart change. If the view model does not run the Betreff command,
        /// nothing else is updated.
        /// </summary>
        private void AuftragsartChanged_SendToZusAuftragsdaten(object o, EventArgs e)
        {
            if (!Command.Execute(ViewModel.SetBetreffToAuftragsartnameCommand)) { return; }
            ShowChangesInBetreff();
            SetAuftragsartInAuftragsUserdatenForHideFields();
            ReloadAuftragsUserdaten();
        }

        private void SetAuftragsartInAuftragsUserdatenForHideFields()
        {
            // Die Auftragsart muss bereits hier gesetzt werden, da das Verschwinden der Felder etwas Zeit benötigt.
            var auftragsartId = ViewModel.Auftrag.AuftragsartId ?? -1;
            AuftragUserdaten.SetAuftragsart(auftragsartId);
        }

        /// <summary>
        /// Reloads the user data for the current element so the fields match the new Auftragsart.
        /// </summary>
        private void ReloadAuftragsUserdaten()
        {
            AuftragUserdaten.SetSelect(_currentelem);
        }

        /// <summary>
        /// Re-reads the Betreff editor from its binding so the text set by the view model becomes
        /// visible.
        /// </summary>
        private void ShowChangesInBetreff()
        {
            stammdatenControl.memoEditBetreff.DataBindings[0].ReadValue();
        }

        #endregion

        #region drag & drop

        /// <summary>
        /// Accepts dropped files and virtual files described by a FileGroupDescriptor, as used by
        /// mail clients. Other data leaves the effect unchanged, so the drop is refused.
        /// </summary>
        private void FileCopy_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))  //FileDrop -> Datei aus dem Windows-Explorer-Fenster
            {
                e.Effect = DragDropEffects.All;
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        /// <summary>
        /// Imports a dropped file or mail into a new Vorgang. Explorer drops give a path directly,
        /// while virtual files are first written to the temporary folder.
        /// </summary>
        private void FileCopy_DragDrop(object sender, DragEventArgs e)
        {
            string file = null, anhang = null, registratur = null;
            GEO.IO.EmailInfo emailInfo = new GEO.IO.EmailInfo();
            var enableWiedervorlage = false;
            var wiedervorlageDate = DateTime.MinValue;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))   //"FileDrop" -> Datei aus dem Windows-Explorer-Fenster
            {
                var files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first of several dropped files is used.
                if (files.Length != 0) { file = files[0]; }
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                string filename;
                StringBuilder fileName;

                using (var descriptor = (Stream)e.Data.GetData("FileGroupDescriptor"))
                {
                    // The descriptor is read as the ANSI FILEGROUPDESCRIPTOR layout. After the
                    // 4-byte item count, the first file name starts at byte 76 and ends at the
                    // first zero byte or the buffer end.
                    var nameChars = new byte[512];
                    descriptor.Read(nameChars, 0, 512);
                    fileName = new StringBuilder("");
                    for (var fni = 76; fni < nameChars.Length && nameChars[fni] != 0; fni++)
                    {
                        fileName.Append(Convert.ToChar(nameChars[fni]));
                    }
                }
                // Path.GetFileName drops any path parts of the described name before it is placed
                // in the temporary folder.
                filename = VELVORA.GEObüro.Windows.Forms.GEObüroMain.TempVerzeichnis + Path.GetFileName(fileName.ToString());

                //And now for the file contents.
                using (var content = (MemoryStream)e.Data.GetData("FileContents", true))
                {
                    if (content != null)
                    {
                        //save it to a local file
                        var contentBytes = new byte[content.Length];
                        content.Position = 0;
                        content.Read(contentBytes, 0, (int)content.Length);
                        using (FileStream fileStream = new FileStream(filename, FileMode.Create))
                        {
                            fileStream.Write(contentBytes, 0, contentBytes.Length);
                        }
                    }
                    else if (GEObüroMain.LizenzManager.Module.BSOUT)
                    {
                        // When no file contents are offered and the BSOUT module is licensed, the
                        // selected mail is saved by the Outlook manager, which also returns
                        // attachment, filing, mail data and follow-up details.
                        filename = new GEO.IO.OutlookMailManager().SaveSelectedItem(filename, out anhang, out registratur, out emailInfo, out enableWiedervorlage, out wiedervorlageDate);
                    }
                }

                // When no file was produced, an error is shown and file stays null, but the
                // history entry and SetzeVorgang below still run.
                if (File.Exists(filename)) { file = filename; }
                else ShowErrorMessage(this, string.Format(ml.ml_string(1970, "Die Datei '{0}' konnte nicht gespeichert werden"), filename));
            }
            AddToHistory("Auftrag");
            VELVORA.GEObüro.Windows.Forms.GEObüroMain.SetzeVorgang(file, anhang, false, registratur, emailInfo, enableWiedervorlage, wiedervorlageDate);
        }


        /// <summary>
        /// Fills the estimate list with the presets of the order's Auftragsart, then saves and
        /// reloads so the new entries appear.
        /// </summary>
        private void vorbelegen_Click(object sender, EventArgs e)
        {
            schätzliste.AddVorbelegung(ViewModel.Auftrag.AuftragsartId);
            SaveChanges();
            Requery();
        }

        /// <summary>
        /// Takes the fixed price into the list total when it is editable, and shows the list's
        /// completion grade.
        /// </summary>
        private void schätzliste_SummeCreated(object sender, EventArgs e)
        {
            // Unsubscribing first stops the handler from running again if setting Summe raises
            // SummeCreated. The -= and += pair at the end leaves exactly one subscription.
            schätzliste.SummeCreated -= schätzliste_SummeCreated;
            if (!textboxFestpreis.ReadOnly) schätzliste.Summe = textboxFestpreis.Value;
            textboxErledigungsgrad.Value = schätzliste.Erledigt;
            schätzliste.SummeCreated -= schätzliste_SummeCreated;
            schätzliste.SummeCreated += schätzliste_SummeCreated;
        }

        /// <summary>
        /// The completion value is written into the list and read back, so the box shows the value
        /// the list actually kept.
        /// </summary>
        private void textboxErledigungsgrad_Leave(object sender, EventArgs e)
        {
            schätzliste.Erledigt = textboxErledigungsgrad.Value;
            textboxErledigungsgrad.Value = schätzliste.Erledigt;
        }

        /// <summary>
        /// Unchecking the fixed price clears it. In summary view only the box shows the list total,
        /// while otherwise the stored Festpreis is set to DBNull.
        /// </summary>
        private void checkBoxFestpreis_CheckedChanged(object sender, EventArgs e)
        {
            textboxFestpreis.ReadOnly = (!(bool)checkBoxFestpreis.Checked || IsZusammenfassungAktiv);
            if (!(bool)checkBoxFestpreis.Checked)
            {
                if (IsZusammenfassungAktiv)
                {
                    textboxFestpreis.Value = schätzliste.Summe;
                }
                else if (!(ds.Tables[0].Rows[0]["Festpreis"] is DBNull))
                {
                    ds.Tables[0].Rows[0]["Festpreis"] = DBNull.Value;
                }
            }
            if (!IsZusammenfassungAktiv)
            {
                // Outside summary view the box always mirrors the stored Festpreis, which is empty
                // after unchecking.
                textboxFestpreis.Text = ds.Tables[0].Rows[0]["Festpreis"];
            }
            // Re-registering lets the next list total pick up the new fixed-price state, with only
            // one subscription.
            schätzliste.SummeCreated -= schätzliste_SummeCreated;
            schätzliste.SummeCreated += schätzliste_SummeCreated;
        }

        private void Festpreis_EnabledChanged(object sender, EventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// With a tree selection the tree's ID is used. Without one, the current element's ID is
        /// used, or -1 when there is no element.
        /// </summary>
        public int GetID()
        {
            return tree.SelectedNode == null
                ? CurrentElem != null ? Convert.ToInt32(CurrentElem.ElementId) : -1
                : tree.ID;
        }

        /// <summary>
        /// Printing needs a loaded order, so it fails early with a message instead of printing an
        /// empty report.
        /// </summary>
        protected override void DoPrint(bool voransicht)
        {
            if (ViewModel.Auftrag == null) { throw new Exception("Es wurde noch kein Auftrag geladen, der gedruckt werden kann."); }
            base.DoPrint(voransicht);
        }

        private void WriteAuftragHeader(ReportWriter rp)
        {
            rp.WritePaar(ml.ml_string(182, "Auftragsart:"), ViewModel.AuftragsartName);
            rp.WritePaar(ml.ml_string(181, "Objekt:"), ViewModel.Auftrag.Objekt);
            rp.WritePaar(ml.ml_string(643, "Lagebez.:"), ViewModel.Auftrag.Lage);
        }

        /// <summary>
        /// In project view no single-order header exists, so the list is printed without the table
        /// and subtitle.
        /// </summary>
        private void WriteListHeader(ReportWriter rp)
        {
            if (ViewModel.IsProjektAnsichtActive) { return; }
            rp.OpenTag("table");
            WriteAuftragHeader(rp);
            rp.CloseTag();
            rp.WriteSubTitel(string.Format(ml.ml_string(2195, "Liste der {0}"), tab.SelectedTabPage.Text));
        }

        private void WriteListReport(ReportWriter rp, GBControl gbControl)
        {
            WriteListHeader(rp);
            gbControl.WriteReport(rp);
        }

        /// <summary>
        /// A page whose first control is a GBControl prints as a list, and any other page prints
        /// the master data. The base report is always written afterwards, and its result is
        /// returned.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            var ctl = FirstControlFrom(tab.SelectedTabPage) as GBControl;
            if (ctl != null)
            {
                WriteListReport(rp, ctl);
            }
            else
            {
                WriteStammdatenReport(rp);
            }
            return base.WriteReport(rp);
        }
    }
}

#pragma warning restore 1591
