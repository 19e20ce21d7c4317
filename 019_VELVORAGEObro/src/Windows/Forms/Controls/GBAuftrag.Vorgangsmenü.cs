/*
 * Builds and drives the list of Vorgänge (process records) shown inside a GBAuftrag detail form,
 * for either an Auftrag or an Adresse. The list's SQL joins each GBVorgang row to a subquery of
 * invoice, offer and incoming-invoice amounts, restricted by the selected element and by user
 * rights. AfterSelect reorders the loaded columns. CreateMenu builds a per-row context menu from
 * the Vorgangsart, the Datum/Geplant/Ende fields and the archive state. Each menu entry runs one
 * of the commands created in RegisterCommands; the command lambdas read CurrentRow when they run.
 * The list requeries itself on becoming visible, on form activation or on a company-filter change,
 * but only when Vorgang.Changed is set and no edits are pending.
 */
using DevExpress.DataAccess.Native.Json;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting.Preview;
using VELVORA.Core.AutoFac;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Components.Print;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.DevX;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Tools.Settings;
using VELVORA.GEObüro;
using VELVORA.GEObüro.BL.Common.ViewModels;
using VELVORA.GEObüro.Contracts.Besuchsplan;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.Controls.Common;
using VELVORA.GEObüro.Core.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Common;
using VELVORA.GEObüro.Data.Common.Views;
using VELVORA.GEObüro.Data.Contracts.Model;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Domain.Common;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Terminkalender;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls.Vorgang;
using VELVORA.GEObüro.XRechnungEditor;
using VELVORA.Globals;
using VELVORA.Settings;
using VELVORA.Themen;
using VELVORA.Trafo;
using VELVORA.Trafo.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using System.Windows.Forms;
using Window = VELVORA.GEObüro.Common.Window;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
    {
      
        public partial class GBVorgangListe : GBXXXListe
        {

            /// <summary>
            /// Returns the amounts subquery that selectbase left-joins as "r". Both branches must
            /// expose the same column names, because the outer select refers to _#rechnung, Betrag,
            /// Gezahlt and the others by name.
            /// </summary>
            private string GetBeträgeStatement()
            {
                string statement;
                // Without money rights the subquery is one row of NULLs. The outer join on
                // r.#vorgang then never matches, so every amount column is empty while the outer
                // column list still resolves.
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
                    string xwhere;
                    if (this.objektID != null && !this.Zusammenfassung)
                    {
                        // For an Auftrag the amount rows are filtered by their own #Auftrag
                        // column. Otherwise they are joined to GBVorgang and filtered by its
                        // #Adresse. For example, objektID "12" with an Auftrag gives "where
                        // #Auftrag in(12)". objektID is inserted as text, so it may hold a
                        // comma-separated ID list.
                        xwhere = _currentelem.ElementTyp == "Auftrag" ? "where #Auftrag in(" + this.objektID + ")" : "\r\njoin GBVorgang on GBVorgang.ID=#Vorgang\r\nwhere GBVorgang.#Adresse IN(" + this.objektID + ")";
                    }
                    else
                    {
                        // In summary mode, or with no object, all amount rows are included.
                        xwhere = string.Empty;
                    }

                    // Three branches are combined: outgoing invoices with their bookings, offers,
                    // and incoming invoices. They line up by position, so each branch needs the
                    // same column count and order. Betrag sums bookings with Buchungsart 0..200,
                    // and gezahlt sums Buchungsart -1 with the sign inverted; for example, a -1
                    // booking of -40 gives gezahlt 40. Incoming invoices invert both signs. UNION,
                    // unlike UNION ALL, drops identical rows.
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
" + xwhere + @"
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
FROM Gbangebot " + xwhere + @"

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
" + xwhere + @"
group by dbo.GBEingangsrechnung.id, #vorgang, GBEingangsrechnung.#Kostenstelle 
";

                }

                // The same xwhere text is spliced into all three branches, so it must be valid
                // after each FROM/join clause.
                return statement;
            }

            /// <summary>
            /// Full select for the list. It starts with the status column, then all GBVorgang
            /// columns, the amounts, the Vorgangsart flags and the GEOgraf project. Because r is
            /// left-joined, a Vorgang with no amounts still appears, and a Vorgang with several
            /// invoices or offers appears once per matching r row.
            /// </summary>
            protected override string selectbase
            {
                get
                {
                    var beträge = GetBeträgeStatement();
                    // The status column produced by SqlVorgangsStatus is renamed from
                    // #VorgangsStatus to Status; AfterSelect and the grid refer to that name.
                    var statement = (SqlVorgangsStatus.GetColumnQuery("t", false) + ", ").Replace("#VorgangsStatus", "Status") + @"t.*,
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

                    // With the multi-company module, an Adresse view is limited to Vorgänge
                    // without an Auftrag or whose Auftrag belongs to the firm chosen in the main
                    // form's combobox. A negative selection means no firm restriction and clears
                    // the condition.
                    if (_currentelem.ElementTyp == "Adresse"
                        &&
                        GEObüroMain.LizenzManager.Module.BSMULTIN)
                    {
                        int firmaID = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                        where = firmaID >= 0
                            ? $@"(#Auftrag is null or #Auftrag in(
										select GBAuftrag.ID 
										from gbauftrag 
										where #firma={firmaID}))"
                            : "";

                    }

                    // Users without the XDRU right never see DRU Vorgänge. The condition is
                    // appended with AND when one exists, and a null where is first turned into an
                    // empty string so the concatenation works.
                    if (!GEObüroMain.meineRechte.XDRUVorgängeAnzeigen)
                    {

                        if (!string.IsNullOrEmpty(where))
                        {
                            where += " AND ";
                        }
                        else if (where == null)
                        {
                            where = string.Empty;
                        }

                        where += $"(#Vorgangsart <> {(int)Data.Vorgangsart.DRUVorgänge})";


                    }

                    // The WHERE clause is built from Filter only; the where field assembled above
                    // is kept separately on the list.
                    if (Filter.Length > 0)
                    {
                        statement += " where " + Filter;
                    }

                    return statement;
                }
            }

            /// <summary>
            /// Lower-cased GBVorgang column names, filled once by FillSpaltenName.
            /// </summary>
            private List<string> spaltenNamenLower = new();
            DateTime lastDatum = DateTime.Today;

            /// <summary>
            /// RegisterCommands runs first so that the command fields exist before any menu can be
            /// built.
            /// </summary>
            public GBVorgangListe()
            {
                RegisterCommands();

                VisibleChanged += new EventHandler(evtlRequery);

                // Header texts for upper-cased column names, localized through ml with German
                // fallbacks.
                MappingHeaderTextHash.Add("GEZAHLT", ml.ml_string(1867, "Gezahlt"));
                MappingHeaderTextHash.Add("KORRESPONDENZNR", ml.ml_string(1465, "Nummer"));
                MappingHeaderTextHash.Add("#VORGANGSART", ml.ml_string(2167, "Art"));

                if (!Designer.DesignMode)
                {
                    // The default order is by EditDatum, which is Datum or else geplant. t.ID is a
                    // tie-breaker for rows on the same date.
                    Order = "EditDatum,t.ID";

                    if (GEObüroMain.LizenzManager.Module.BSMULTIN)
                    {
                       
                        // This subscribes to a combobox owned by the main form, which lives longer
                        // than this list. Dispose removes the handler under the same license
                        // check.
                        GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged += AuftragFilterCombobox_SelectedIndexChanged;
                    }

                    Filter = string.Empty;



                }


                // A single lazily created repository is shared by the Vorgangsart manager and the
                // Vorgangs manager, so neither creates its own.
                var repository = new Lazy<VorgangsartRepository>(() =>
                                                               new VorgangsartRepository(GBDB.Instance));
                var vorgangsArtManager = new Lazy<VorgangsartManager>(() => new VorgangsartManager(repository));

                vorgangsManager = new VorgangsManager(repository, vorgangsArtManager);

            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    if (GEObüroMain.LizenzManager.Module.BSMULTIN)
                    {
                        // Unsubscribes so the main form's combobox no longer holds a reference to
                        // a disposed list.
                        GEObüroMain.gbform.FirmaFilterCombobox.SelectedIndexChanged -= AuftragFilterCombobox_SelectedIndexChanged;
                    }
                }

                base.Dispose(disposing);
            }
            /// <summary>
            /// Only Adresse views apply the firm filter in selectbase, so other views skip the
            /// requery.
            /// </summary>
            private void AuftragFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
            {
                if (_currentelem != null && _currentelem.ElementTyp == "Adresse")
                {
                    Requery();
                }
            }

            /// <summary>
            /// Reads the GBVorgang column schema with a query filtered on ID = -1; only the columns
            /// of the filled DataTable are used. It runs only while the list is still empty.
            /// </summary>
            private void FillSpaltenName()
            {
                if (spaltenNamenLower.Count == 0)
                {
                    using (var da = GBDB.Instance.CreateDataAdapter("SELECT * FROM GBVorgang WHERE ID = -1"))
                    {
                        var dt = new DataTable();
                        da.Fill(dt);
                        foreach (DataColumn column in dt.Columns)
                        {
                            spaltenNamenLower.Add(column.ColumnName.ToLower());
                        }

                    }
                }
            }

            /// <summary>
            /// objektID is stored before base.SetSelect runs, and where is reset to empty
            /// afterwards. selectbase then starts from no firm or DRU condition and adds them again
            /// on each build.
            /// </summary>
            public override void SetSelect(SelectEventArgs e)
            {
                objektID = e.ElementId;

                base.SetSelect(e);
                where = "";
                FillSpaltenName();
                // Outside an Auftrag project, change tracking follows the selected Auftrag's ID;
                // for any other element type it is reset to 0.
                if (!IsAuftragsProjekt)
                {
                    Vorgang.TrackChangesAuftragID = e.ElementTyp == "Auftrag" ? Convert.ToInt32(e.ElementId) : 0;
                }
            }
            /// <summary>
            /// Columns are moved one after another, so later moves shift earlier ones. Status goes
            /// to index 7, then #Vorgangsart takes index 7 and pushes Status to 8. Likewise, Betrag
            /// ends at 11 and Gezahlt at 12.
            /// </summary>
            protected override void AfterSelect()
            {
                DataColumnCollection DataColumns = ds.Tables[0].Columns;
                DataColumns["#Dokument"].SetOrdinal(0);
                DataColumns["EditDatum"].SetOrdinal(1);
                DataColumns["Status"].SetOrdinal(7);
                DataColumns["#Vorgangsart"].SetOrdinal(7);
                DataColumns["Gezahlt"].SetOrdinal(11);
                DataColumns["Betrag"].SetOrdinal(11);


                base.AfterSelect();
            }

            protected override void OnParentChanged(EventArgs e)
            {
                base.OnParentChanged(e);
                // Removing the handler before adding it keeps a single subscription when the
                // parent changes more than once.
                Form fr = FindForm();
                if (fr != null)
                {
                    fr.Activated -= new EventHandler(evtlRequery);
                    fr.Activated += new EventHandler(evtlRequery);
                }
            }


            /// <summary>
            /// Requeries only when the list is visible, has a selected element and Vorgang.Changed
            /// is set. It also skips when HasChanges reports pending edits, so a reload does not
            /// run over unsaved changes.
            /// </summary>
            private void evtlRequery(object sender, EventArgs e)
            {
                if (!Visible)
                    return;
                if (_currentelem == null)
                    return;
                if (!Vorgang.Changed)
                    return;
                if (HasChanges())
                    return;

                Requery();
            }

            /// <summary>
            /// The flag is cleared before reloading, so the activation and visibility handlers do
            /// not trigger a second reload.
            /// </summary>
            protected override void Requery()
            {
                Vorgang.Changed = false;
                base.Requery();
            }


            /// <summary>
            /// Starts from the base result. If the form's ObjektControl is a GBObjekt, its ReadOnly
            /// state decides. Otherwise the row's Auftrag is loaded into a temporary combobox and
            /// the first item's Archiviert flag is used. With no items, the base result stands.
            /// </summary>
            protected override bool IsArchiviert(object currentRow)
            {
                bool archiviert = base.IsArchiviert(currentRow);
                GBObjekt objektControl = ((FormDetail)FindForm()).ObjektControl as GBObjekt;
                if (objektControl != null)
                {
                    archiviert = objektControl.ReadOnly;
                }
                else
                {
                    GBComboBoxAuftrag comboBoxAuftrag = new GBComboBoxAuftrag();
                    DataRow drow = (DataRow)currentRow;
                    comboBoxAuftrag.LoadComboList(drow["#Auftrag"]);
                    if (comboBoxAuftrag.Items.Count > 0)
                    {
                        comboBoxAuftrag.SelectedIndex = 0;
                        // The selected item is assumed to be a TextColorComboItem, which carries
                        // the Archiviert flag.
                        archiviert = (((ItemTextColorComboBox.TextColorComboItem)comboBoxAuftrag.SelectedItem).Archiviert);
                    }
                }

                return archiviert;
            }

            private bool IsNasVorgangsart(int vorgangsartID)
            {
                return vorgangsartID == (int)Vorgangsart.NAS;
            }

            private bool IsERechnungVorgangsart(int vorgangsartID)
            {
                return vorgangsartID == (int)Vorgangsart.XRechnung || vorgangsartID == (int)Vorgangsart.ZUGFeRD_Rechnung;
            }



            private bool IsRechnungsVorgangsart(int vorgangsartID)
            {
                return VorgangsController.IsRechnungsVorgangsart(vorgangsartID);
            }

            /// <summary>
            /// Editing is offered only for non-archived rows that are not invoice Vorgänge.
            /// </summary>
            private void AddMenuItemVorgangBearbeiten(int vorgangsart, bool archiviert, List<ContextMenuItem> mItems)
            {
                if (!archiviert)
                {
                    if (!IsRechnungsVorgangsart(vorgangsart))
                    {
                        mItems.Add(CreateContextMenu(VorgangBearbeiten.Text, VorgangBearbeiten.Icon, menuEditVorgang_Click));
                    }
                }
            }
            /// <summary>
            /// The Ansatz entry appears only when #Rechnungsdaten holds an integer ID, not DBNull.
            /// </summary>
            private void AddMenuItemAnsatz(DataRow currentRow, List<ContextMenuItem> mItems)
            {
                if (currentRow["#Rechnungsdaten"] is int)
                {
                    mItems.Add(CreateContextMenu(AnsatzAnzeigen.Text, AnsatzAnzeigen.Icon, menuEditAnsatz_Click));
                }
            }

            private void AddMenuItemVorOrtTermin(DataRow currentRow, List<ContextMenuItem> mItems)
            {                
                // VorOrtTermin comes from the joined GBVorgangsart. NULL from a missing
                // Vorgangsart is treated as false.
                if ((currentRow["VorOrtTermin"] as bool?) ?? false)
                {
                    mItems.Add(CreateContextMenu(VorOrtTerminAnzeigen.Text, VorOrtTerminAnzeigen.Icon, menuGrenztermine_Click));
                }
            }

            /// <summary>
            /// Invoice entries need an invoice Vorgangsart and an invoice ID resolved by
            /// getRechnungsID, which may look it up by number. Cancel and bank-statement entries
            /// also need a non-archived row with Vorgangsart 4 or lower. Bank statements are
            /// offered only while Ende is still empty. Viewing the invoice is always added once the
            /// first condition holds.
            /// </summary>
            private void AddMenuItemRechnung(DataRow currentRow, bool archiviert, List<ContextMenuItem> mItems, int vorgangsart)
            {
                if (IsRechnungsVorgangsart(vorgangsart) && getRechnungsID() != null)
                {
                    if (!archiviert && vorgangsart <=4)
                    {
                        if (currentRow["Ende"] is DBNull)
                        {
                            mItems.Add(CreateContextMenu(KontoauszügeErfassen.Text, KontoauszügeErfassen.Icon, menuKontoauszug_Click));
                        }
                        mItems.Add(CreateContextMenu(RechnungStornieren.Text, RechnungStornieren.Icon, menuStorniereRechnung_Click));

                    }

                    mItems.Add(CreateContextMenu(RechnungAnzeigen.Text, RechnungAnzeigen.Icon, menuEditRechnung_Click));
                }
            }

            private void AddMenuItemVorgangGeplant(List<ContextMenuItem> mItems, int vorgangsart)
            {
                if (!IsRechnungsVorgangsart(vorgangsart))
                {
                    mItems.Add(CreateContextMenu(VorgangGeplantStarten.Text, VorgangGeplantStarten.Icon, menuSetzeVorgang_Click));
                }
            }
            /// <summary>
            /// Passes the row's document ID, null when #Dokument is not an int, to the e-invoice
            /// command created in RegisterCommands.
            /// </summary>
            private void menuXRechnungBearbeiten_Click(object sender, EventArgs e)
            {
                int? dokumentID = CurrentRow["#Dokument"] as int?;
                Command.Execute(ERechnungBearbeitenCommand, dokumentID);
            }


            private void menuRechnungsdatenImport_Click(object sender, EventArgs e)
            {
                int? dokumentID = CurrentRow["#Dokument"] as int?;
                Command.Execute(RechnungsdatenImportCommand, dokumentID);
            }

            /// <summary>
            /// The import runs in a fixed order: resolve the document file, import it, then mark
            /// the row as imported. Any exception shows the localized error, and the row is then
            /// not marked.
            /// </summary>
            private void RechnungsdatenImport()
            {

                try
                {
                    string path = GetDokumentPath();


                    RechnungsdatenImport(path);
                    MarkAsImported();

                }
                catch
                {
                    ErrorMessage(ml.ml_string(4678, "Die Rechnungsdaten konnten nicht importiert werden"));
                }
            }

            private string GetDokumentPath()
            {
                // The cast assumes the row has a document; a DBNull #Dokument throws here.
                int dokumentID = (int)CurrentRow["#Dokument"];

                var doku = DokumentenManagement.Instance.GetDokumentFilePath(dokumentID, true);
                return doku;
            }

            private void RechnungsdatenImport(string xmlFile)
            {

                // Opens the Abrechnungsmodule MDI form and hands the file to its control. The
                // import is tied to the selected element's ID, not to the row's ID.
                GBAbrechnungsmodule geomodulbl = (GBAbrechnungsmodule)GEObüroMain.gbform.ShowMdiForm("Abrechnungsmodule").ObjektControl;
                geomodulbl.ImportGeograf(Convert.ToInt32(CurrentElem.ElementId), xmlFile);

            }

            private void menuXmlSchriftverkehr_Click(object sender, EventArgs e)
            {
               
            }

            private void AddMenuItemXRechnungEditor(int vorgangsart, List<ContextMenuItem> mItems)
            {
                if (IsRechnungVorgangsart(vorgangsart))
                {
                    var erechnungEditor = CreateContextMenu(ERechnungBearbeiten.Text, ERechnungBearbeiten.Icon, menuXRechnungBearbeiten_Click);
                    mItems.Add(erechnungEditor);
                }
            }

            private bool IsRechnungVorgangsart(int vorgangsart)
            {
                return vorgangsart == (int)Vorgangsart.XRechnung || vorgangsart == (int)Vorgangsart.ZUGFeRD_Rechnung;
            }

            /// <summary>
            /// The import entry is offered only for GEOgraf order Vorgänge.
            /// </summary>
            private void AddMenuItemRechnungsdatenImport(int vorgangsart, List<ContextMenuItem> mItems)
            {
                if (vorgangsart == (int)Vorgangsart.GeografAuftrag)
                {
                    mItems.Add(CreateContextMenu(RechnungsdatenImportieren.Text, RechnungsdatenImportieren.Icon, menuRechnungsdatenImport_Click));
                }
            }

            private void AddMenuItemSchriftverkehr(int vorgangsart, List<ContextMenuItem> mItems)
            {
                if (vorgangsart == (int)Vorgangsart.XML_Schriftverkehr)
                {
                    mItems.Add(CreateContextMenu(ml.ml_string(4681, "Schriftverkehr ..."), Ressource.Icons16.Print_All_Pages_16x16, menuXmlSchriftverkehr_Click));

                }
            }

            /// <summary>
            /// Sections in order: e-invoice editor, edit, start planned, on-site date, then after a
            /// "Rechnung" separator invoice and Ansatz entries. Next, only while Ende is empty, an
            /// "Import" section, then an unnamed separator and Schriftverkehr.
            /// </summary>
            protected override MenuItem[] CreateMenu(DataRow currentRow)
            {
                bool archiviert = IsArchiviert(currentRow);

                List<ContextMenuItem> mItems = new List<ContextMenuItem>();
                int vorgangsart = (int)currentRow["#Vorgangsart"];

                AddMenuItemXRechnungEditor(vorgangsart, mItems);
                AddMenuItemVorgangBearbeiten(vorgangsart, archiviert, mItems);
                // Starting a planned Vorgang makes sense only while Geplant holds a date.
                if (currentRow["Geplant"] is DateTime)
                {
                    AddMenuItemVorgangGeplant(mItems, vorgangsart);
                }

                
                AddMenuItemVorOrtTermin(currentRow, mItems); 

                mItems.AddSeparator("Rechnung");

                // Invoice entries require Datum; a row with only a planned date gets none.
                if (currentRow["Datum"] is DateTime)
                {
                    AddMenuItemRechnung(currentRow, archiviert, mItems, vorgangsart);
                }

                AddMenuItemAnsatz(currentRow, mItems);

                // Once Ende is set, for example by MarkAsImported, the import section disappears.
                if(!(currentRow["Ende"] is DateTime))
                {
                    mItems.AddSeparator("Import");
                    AddMenuItemRechnungsdatenImport(vorgangsart, mItems);
                    
                }
                mItems.AddSeparator("");

                AddMenuItemSchriftverkehr(vorgangsart, mItems);

                MenuItem[] res = mItems.ToArray();
                return res;
            }


            private void menuEditVorgang_Click(object sender, EventArgs e)
            {
                Command.Execute(VorgangBearbeitenCommand, (int)CurrentRow["ID"]);
            }

            private void menuSetzeVorgang_Click(object sender, EventArgs e)
            {
                Command.Execute(StartVorgangCommand, CurrentRow);
            }

            /// <summary>
            /// Takes the current row from the grid's CurrencyManager rather than CurrentRow.
            /// BeginEdit/EndEdit wraps the manager's changes so they are committed as one edit of
            /// that row.
            /// </summary>
            private void StarteVorgang(object o)
            {
                DataRowView drv = ((CustomDataGrid)Grid).CurrencyManager.Current as DataRowView;
                drv.BeginEdit();
                vorgangsManager.StarteVorgang(drv.Row);
                drv.EndEdit();
            }

            /// <summary>
            /// Prefers the invoice ID from the amounts subquery. When that is DBNull, GBRechnung is
            /// searched by Korrespondenznr, with single quotes doubled for the SQL literal. The
            /// lookup result can be null when no invoice matches.
            /// </summary>
            object getRechnungsID()
            {
                object id = CurrentRow["_#rechnung"];
                if (id == DBNull.Value)
                {
                    id = GBDB.Instance.ExecuteScalar<object>($"select ID from GBRechnung where Nummer ='{CurrentRow["Korrespondenznr"]?.ToString().Replace("'", "''")}'");
                }
                return id;
            }

            /// <summary>
            /// Each lambda reads CurrentRow when the command asks, not at registration, so it
            /// always sees the row selected at that moment.
            /// </summary>
            private void RegisterCommands()
            {
                RechnungAnzeigenCommand = RechnungAnzeigen.CreateCommand(GEObüroMain.gbform);
                
                RechnungStornierenCommand = RechnungStornieren.CreateCommand(GEObüroMain.gbform);
                
                // The bank-statement command is given a check that Ende holds a date.
                KontoauszügeCommand = KontoauszügeErfassen.CreateCommand(GEObüroMain.gbform,
                                                                            () => CurrentRow["Ende"] is DateTime);

                VorgangBearbeitenCommand = VorgangBearbeiten.CreateCommand(GEObüroMain.gbform,
                    () => IsArchiviert(CurrentRow),
                    () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]));

                AnsatzAnzeigenCommand = AnsatzAnzeigen.CreateCommand(GEObüroMain.gbform);
                StartVorgangCommand = VorgangGeplantStarten.CreateCommand(
                    () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]),
                    () => CurrentRow["Geplant"],
                    StarteVorgang);

                VorOrtTerminCommand = VorOrtTerminAnzeigen.CreateCommand(GEObüroMain.gbform, () => true);

                // The user communicator is created only when the import command first needs it.
                Lazy<IUserCommunicator> userCommunicator = new(() => CoreFactory.CreateUserCommunicator(this));

                // The import command receives the checks (invoice Vorgangsart, Ende set, Auftrag
                // set) and the steps (document path, import, mark as imported) as delegates. The
                // document ID passed to the path delegate is not used; GetDokumentPath reads the
                // current row instead.
                RechnungsdatenImportCommand = RechnungsdatenImportieren.CreateCommand(
                    () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]),
                    () => ExistEnde(),
                    () => ExistAuftrag(),
                    (int id) => GetDokumentPath(),
                    (string fileName) => RechnungsdatenImport(fileName),
                    () => MarkAsImported(),
                    userCommunicator);

                ERechnungBearbeitenCommand = ERechnungBearbeiten.CreateCommand(
                    (int dokumentID) => EditERechnung(dokumentID),
                    () =>
                    {
                        int vorgangsart = (int)CurrentRow["#Vorgangsart"];
                        return IsERechnungVorgangsart(vorgangsart);
                    });
            }

            private bool ExistEnde()
            {
                return CurrentRow["Ende"] is DateTime;
            }

            private bool ExistAuftrag()
            {
                return CurrentRow["#Auftrag"] is int;
            }

            /// <summary>
            /// Sets Ende to now and the editor to the logged-in user on the current row. After
            /// this, ExistEnde returns true and CreateMenu hides the import section.
            /// </summary>
            private void MarkAsImported()
            {
                DataRow row = CurrentRow;
                row["Ende"] = DateTime.Now;
                row["#Benutzer#Bearbeiter"] = GBForm.UserID;
            }

            private GBAuftrag GetAuftrag()
            {
                return (GBAuftrag)((FormDetail)FindForm()).ObjektControl;
            }

            private void EditERechnung(int dokumentId)
            {
                ERechnungsEditorService service = new();
                service.Show(dokumentId);
            }

            private void menuStorniereRechnung_Click(object sender, EventArgs e)
            {
                ExecuteRechnungsCommand(RechnungStornierenCommand);
            }

            private void menuEditRechnung_Click(object sender, EventArgs e)
            {
                ExecuteRechnungsCommand(RechnungAnzeigenCommand);
            }
            private void menuKontoauszug_Click(object sender, EventArgs e)
            {
                ExecuteRechnungsCommand(KontoauszügeCommand);
            }

            private void menuEditAnsatz_Click(object sender, EventArgs e)
            {
                Command.Execute(AnsatzAnzeigenCommand, CurrentRow["#Rechnungsdaten"]);
            }

            /// <summary>
            /// All invoice commands receive the ID from getRechnungsID, including a number lookup
            /// when the subquery had none.
            /// </summary>
            private void ExecuteRechnungsCommand(ICommand command)
            {
                object id = getRechnungsID();
                Command.Execute(command, id);
            }

            private void menuGrenztermine_Click(object sender, EventArgs e)
            {
                // Datum is cast directly, so this assumes the row has a date; the menu entry
                // itself checks only VorOrtTermin.
                Command.Execute(VorOrtTerminCommand, new GrenztermineSelectEventArgs((DateTime)CurrentRow["Datum"], (int)CurrentRow["ID"], (int)CurrentRow["#Vorgangsart"]));
            }
        }
    }
}
