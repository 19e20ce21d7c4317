/*
 * Builds the context menu, column styles, read-only rules and edit handlers for the grid of
 * process rows (Vorgänge) shown inside an order. CreateMenu looks at the current DataRow's
 * Vorgangsart, dates and archive flag to pick menu items. Each item's click handler reads
 * CurrentRow and passes a value to a command field that RegisterCommands assigns, using lambdas
 * that read the same row when they run. CreateColumnStyle hooks per-column events that filter
 * combo boxes, guard dates and colour rows by status, and cs_AfterCommit derives Frist and status
 * after an edit. The handlers assume CurrentRow, _bm.Current or the grid's CurrencyManager point
 * at the row being worked on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using System.Drawing;
using System.ComponentModel;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.XRechnungEditor;
using VELVORA.GEObüro.Forms.Behaviors;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms.Extensions;
using System.Windows.Input;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Dokumente;
using DevExpress.XtraLayout;
using System.Linq.Expressions;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms;
using System.ComponentModel.Design;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
{
    public partial class GBVorgangListe : GBXXXListe
    {
        /// <summary>
        /// Adds invoice items only when IsRechnungsVorgangsart accepts the type and getRechnungsID
        /// returns a non-null value. Bank statements and cancelling also need a row that is not
        /// archived and has a Vorgangsart of at most 4, and bank statements further need an empty
        /// Ende. Showing the invoice is offered even for archived rows. For example, type 3, not
        /// archived and no Ende yields statements, cancel and show, in that order.
        /// </summary>
        void AddMenuItemRechnung(DataRow currentRow, bool archiviert, List<ContextMenuItem> mItems, int vorgangsart)
        {
            if (IsRechnungsVorgangsart(vorgangsart) && getRechnungsID() != null)
            {
                if (!archiviert && vorgangsart <= 4)
                {
                    if (currentRow["Ende"] is DBNull) mItems.Add(CreateContextMenu(KontoauszügeErfassen.Text, KontoauszügeErfassen.Icon, menuKontoauszug_Click));
                    mItems.Add(CreateContextMenu(RechnungStornieren.Text, RechnungStornieren.Icon, menuStorniereRechnung_Click));
                }
                mItems.Add(CreateContextMenu(RechnungAnzeigen.Text, RechnungAnzeigen.Icon, menuEditRechnung_Click));
            }
        }

        /// <summary>
        /// CreateMenu calls this only when Geplant holds a DateTime, so a planned start is offered
        /// just for planned rows that are not invoice types.
        /// </summary>
        void AddMenuItemVorgangGeplant(List<ContextMenuItem> mItems, int vorgangsart)
        {
            if (!IsRechnungsVorgangsart(vorgangsart)) mItems.Add(CreateContextMenu(VorgangGeplantStarten.Text, VorgangGeplantStarten.Icon, menuSetzeVorgang_Click));
        }

        private void menuXRechnungBearbeiten_Click(object sender, EventArgs e)
        {
            // The 'as int?' pattern turns a DBNull document cell into null, and that null is
            // passed to the command unchanged.
            var documentId = this.CurrentRow["#Dokument"] as int?;
            Command.Execute(ERechnungBearbeitenCommand, documentId);
        }

        private void menuRechnungsdatenImport_Click(object sender, EventArgs e)
        {
            var documentId = this.CurrentRow["#Dokument"] as int?;
            Command.Execute(RechnungsdatenImportCommand, documentId);
        }

        /// <summary>
        /// The import runs in three steps: resolve the document path, hand it to the billing
        /// module, then stamp the row. Any exception in the first two steps skips MarkAsImported
        /// and shows one localized error, so a failed import leaves Ende empty.
        /// </summary>
        private void RechnungsdatenImport()
        {
            try
            {
                var fileName = GetDokumentPath();
                RechnungsdatenImport(fileName);
                MarkAsImported();
            }
            catch
            {
                ErrorMessage(ml.ml_string(4678, "Die Rechnungsdaten konnten nicht importiert werden"));
            }
        }

        private string GetDokumentPath()
        {
            // The hard cast throws when #Dokument is DBNull. Under RechnungsdatenImport() that
            // exception ends in the catch block.
            int id = (int)CurrentRow["#Dokument"];
            var manager = DokumentenManagement.Instance;
            string dokumentFilePath = manager.GetDokumentFilePath(id, true, false, null);
            return dokumentFilePath;
        }

        private void RechnungsdatenImport(string xmlFile)
        {
            // Asks the main form for the MDI form named "Abrechnungsmodule" and casts its
            // ObjektControl. The import is then handed over with the current element's ID
            // converted to int.
            var geschäft = (GBAbrechnungsmodule)GEObüroMain.gbform.ShowMdiForm("Abrechnungsmodule").ObjektControl;
            geschäft.ImportGeograf(Convert.ToInt32(CurrentElem.ElementId), xmlFile);
        }

        private void menuXmlSchriftverkehr_Click(object sender, EventArgs e)
        {
        }

        private void AddMenuItemXRechnungEditor(int vorgangsart, List<ContextMenuItem> mItems)
        {
            // Because CreateMenu calls this first, the e-invoice editor item is always at the top
            // of the menu for these types.
            if (IsRechnungVorgangsart(vorgangsart))
            {
                var xRechnungeditor = CreateContextMenu(ERechnungBearbeiten.Text, ERechnungBearbeiten.Icon, menuXRechnungBearbeiten_Click);
                mItems.Add(xRechnungeditor);
            }
        }

        private bool IsRechnungVorgangsart(int vorgangsart)
        {
            // Returns true only for the two e-invoice formats, XRechnung and ZUGFeRD. Any other
            // value, including 0, gives false.
            return new int[] { (int)Contracts.Vorgangsart.XRechnung, (int)Contracts.Vorgangsart.ZUGFeRD }.Contains(vorgangsart);
        }


        private void AddMenuItemRechnungsdatenImport(int vorgangsart, List<ContextMenuItem> mItems)
        {
            // Offered only for the Rechnungsdaten type. CreateMenu also limits it to rows that
            // have no Ende yet, so an imported row, which MarkAsImported has stamped with an Ende,
            // no longer shows the item.
            if (vorgangsart == (int)Contracts.Vorgangsart.Rechnungsdaten)
            {
                mItems.Add(CreateContextMenu(RechnungsdatenImportieren.Text, RechnungsdatenImportieren.Icon, menuRechnungsdatenImport_Click));
            }
        }

        void AddMenuItemSchriftverkehr(int vorgangsart, List<ContextMenuItem> mItems)
        {
            if (vorgangsart == (int)Contracts.Vorgangsart.XmlSchriftverkehr)
            {
                mItems.Add(CreateContextMenu(ml.ml_string(4681, "Schriftverkehr ..."), Ressource.Icons16.Print_All_Pages_16x16, menuXmlSchriftverkehr_Click));
            }
        }

        /// <summary>
        /// Item order is: e-invoice editor, edit process, start planned process, on-site
        /// appointment, then the "Rechnung" group with invoice and estimate items, an "Import"
        /// group for open rows, and finally an unnamed separator before correspondence. The cast of
        /// #Vorgangsart throws if that cell is DBNull.
        /// </summary>
        protected override MenuItem[] CreateMenu(DataRow currentRow)
        {
            bool archiviert = IsArchiviert(currentRow);
            var mItems = new List<ContextMenuItem>();
            int vorgangsart = (int)currentRow["#Vorgangsart"];
            AddMenuItemXRechnungEditor(vorgangsart, mItems);

            AddMenuItemVorgangBearbeiten(vorgangsart, archiviert, mItems);

            if (currentRow["Geplant"] is DateTime)
                AddMenuItemVorgangGeplant(mItems, vorgangsart);

            AddMenuItemVorOrtTermin(currentRow, mItems);

            mItems.AddSeparator("Rechnung");

            // Invoice items require a Datum, which is the date the process actually took place.
            // Rows that are only planned get none of them.
            if (currentRow["Datum"] is DateTime)
            {
                AddMenuItemRechnung(currentRow, archiviert, mItems, vorgangsart);
            }

            AddMenuItemAnsatz(currentRow, mItems);

            // Rows with a DateTime in Ende count as finished, so they get neither the import
            // separator nor the import item.
            if (!(currentRow["Ende"] is DateTime))
            {
                mItems.AddSeparator("Import");
                AddMenuItemRechnungsdatenImport(vorgangsart, mItems);
            }



            mItems.AddSeparator("");
            AddMenuItemSchriftverkehr(vorgangsart, mItems);

            return mItems.ToArray();
        }

        private void menuEditVorgang_Click(object sender, EventArgs e)
        {
            // The edit command receives the row's primary key, not the row itself.
            int id = (int)CurrentRow["ID"];
            Command.Execute(VorgangBearbeitenCommand, id);
        }

        private void menuSetzeVorgang_Click(object sender, EventArgs e)
        {
            // The whole DataRow is passed. StartVorgangCommand ends in StarteVorgang, which works
            // on the grid's current row view.
            Command.Execute(StartVorgangCommand, CurrentRow);
        }

        /// <summary>
        /// BeginEdit and EndEdit bracket the manager's changes, so the DataRowView commits them to
        /// the row as one edit.
        /// </summary>
        private void StarteVorgang(object o)
        {
            DataRowView rowView = (DataRowView)Grid.CurrencyManager.Current;
            rowView.BeginEdit();
            vorgangsManager.StarteVorgang(rowView.Row);
            rowView.EndEdit();
        }

        object getRechnungsID()
        {
            // Prefers the invoice ID stored on the row. When that is DBNull, GBRechnung is
            // searched by Korrespondenznr, with single quotes doubled so the number stays inside
            // the SQL literal: R'12 becomes 'R''12'. When Korrespondenznr is null, the
            // null-conditional chain yields null and the query compares Nummer with an empty
            // literal.
            object nr = CurrentRow["_#rechnung"];
            if (nr == DBNull.Value)
                nr = GBDB.Instance.ExecuteScalar<object>("select ID from GBRechnung where Nummer ='" + CurrentRow["Korrespondenznr"]?.ToString().Replace("'", "''") + "'");
            return nr;
        }

        /// <summary>
        /// All lambdas read CurrentRow when the command evaluates them, not at registration, so the
        /// commands always follow the grid's current row. Most commands are bound to the main form
        /// as owner.
        /// </summary>
        void RegisterCommands()
        {
            RechnungAnzeigenCommand = RechnungAnzeigen.CreateCommand(GEObüroMain.gbform);
            RechnungStornierenCommand = RechnungStornieren.CreateCommand(GEObüroMain.gbform);
            // The extra predicate reports whether the row already has an Ende date.
            KontoauszügeCommand = KontoauszügeErfassen.CreateCommand(GEObüroMain.gbform, () => CurrentRow["Ende"] is DateTime);
            VorgangBearbeitenCommand = VorgangBearbeiten.CreateCommand(GEObüroMain.gbform,
                () => IsArchiviert(CurrentRow),
                () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]));

            AnsatzAnzeigenCommand = AnsatzAnzeigen.CreateCommand(GEObüroMain.gbform);
            StartVorgangCommand = VorgangGeplantStarten.CreateCommand(
                        () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]),
                        () => CurrentRow["Geplant"],
                        StarteVorgang);
            VorOrtTerminCommand = VorOrtTerminAnzeigen.CreateCommand(GEObüroMain.gbform, () => true);

            // Lazy defers creating the user communicator until the import command first reads its
            // Value.
            var commBox = new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator(this));

            // The import is handed to the command as separate delegates: type check, Ende check,
            // order check, path lookup, import and marking. The path lambda ignores its id
            // argument and always reads #Dokument of the current row.
            RechnungsdatenImportCommand = RechnungsdatenImportieren.CreateCommand(
                () => IsRechnungsVorgangsart((int)CurrentRow["#Vorgangsart"]),
                () => ExistEnde(),
                () => ExistAuftrag(),
                (id) => GetDokumentPath(),
                (fileName) => RechnungsdatenImport(fileName),
                () => MarkAsImported(),
                commBox);

            // Each edit creates a new ERechnungsEditorService for the given document ID. The
            // second lambda re-evaluates the current row's Vorgangsart on every call.
            ERechnungBearbeitenCommand = ERechnungBearbeiten.CreateCommand((dokumentId) => EditERechnung(dokumentId),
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
            // Only an int counts. A DBNull order cell gives false.
            return CurrentRow["#Auftrag"] is int;
        }

        /// <summary>
        /// Marks the process as finished now by the logged-in user. The changes stay in the
        /// DataRow; nothing is saved here.
        /// </summary>
        private void MarkAsImported()
        {
            var vorgangsRow = CurrentRow;
            vorgangsRow["Ende"] = DateTime.Now;
            vorgangsRow["#Benutzer#Bearbeiter"] = GBForm.UserID;
        }

        private GBAuftrag GetAuftrag()
        {
            // Assumes the hosting form is a FormDetail whose ObjektControl is a GBAuftrag. Any
            // other host makes one of the casts throw.
            return (GBAuftrag)((FormDetail)FindForm()).ObjektControl;
        }

        private void EditERechnung(int dokumentId)
        {
            var service = new ERechnungsEditorService();
            service.Show(dokumentId);
        }

        void menuStorniereRechnung_Click(object sender, EventArgs e)
        {
            ExecuteRechnungsCommand(RechnungStornierenCommand);
        }

        private void menuEditRechnung_Click(object sender, EventArgs e)
        {
            ExecuteRechnungsCommand(RechnungAnzeigenCommand);
        }

        void menuKontoauszug_Click(object sender, EventArgs e)
        {
            ExecuteRechnungsCommand(KontoauszügeCommand);
        }

        void menuEditAnsatz_Click(object sender, EventArgs e)
        {
            // Passes the raw #Rechnungsdaten cell, which may be DBNull, as the command parameter.
            Command.Execute(AnsatzAnzeigenCommand, CurrentRow["#Rechnungsdaten"]);
        }

        /// <summary>
        /// Shared by cancel, show and bank-statement items, so all three resolve the invoice ID the
        /// same way before executing.
        /// </summary>
        private void ExecuteRechnungsCommand(ICommand command)
        {
            object nr = getRechnungsID();
            Command.Execute(command, nr);
        }

        private void menuGrenztermine_Click(object sender, EventArgs e)
        {
            // The casts throw when Datum, ID or #Vorgangsart is empty.
            Command.Execute(VorOrtTerminCommand, new GrenztermineSelectEventArgs((DateTime)CurrentRow["Datum"], (int)CurrentRow["ID"], (int)CurrentRow["#Vorgangsart"]));
        }

        /// <summary>
        /// The first switch builds a style per column and attaches column-specific events. The
        /// second switch adds GEOgraf-specific behaviour to styles that exist. The columns grouped
        /// near the end of the first switch get no base style, and the incoming cs is returned as
        /// it is.
        /// </summary>
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            switch (c.ColumnName)
            {
                case "Ende":
                    cs = base.CreateColumnStyle(c, cs);
                    cs.BeforeEdit += Ende_BeforeEdit;
                    cs.AfterCommit += cs_AfterCommit;
                    cs.Control.DoubleClick += Ende_DoubleClick;
                    break;
                case "Frist":
                    cs = base.CreateColumnStyle(c, cs);
                    cs.AfterCommit += cs_AfterCommit;
                    break;
                case "Status":
                    // The DataColumn is made writable while the grid column stays read-only. Code
                    // such as Datum_DoubleClick can therefore write Status, but users cannot edit
                    // it in the grid.
                    cs = base.CreateColumnStyle(c, new GBDataGridImageColumnStyle(new GBComboBoxImageVorgang()));
                    c.ReadOnly = false;
                    cs.ReadOnly = true;
                    break;
                case "#Dokument":
                    {
                        // AllowNew lets users add a document from the cell, and AddingNewDokument
                        // can veto that per row.
                        var dokumentenbeschreibung = new DokumentColumnStyle() { AllowNew = true };
                        dokumentenbeschreibung.AddingNewDokument += Dokument_AddingNewDokument;
                        cs = base.CreateColumnStyle(c, dokumentenbeschreibung);
                        break;
                    }
                case "#Benutzer#Bearbeiter":
                    c.DefaultValue = VELVORA.GEObüro.Windows.Forms.GBForm.UserID;
                    cs = base.CreateColumnStyle(c, cs);
                    break;
                case "#Vorgangsart":
                    cs = base.CreateColumnStyle(c, cs);
                    cs.AfterCommit += cs_AfterCommit;
                    cs.BeforeEdit += Vorgangsart_BeforeEdit;
                    vorgangsArtSpalteComboBox = cs.Control as GBComboBox;
                    // The base filter shows type 1 and every type from 10 upward.
                    // Vorgangsart_BeforeEdit narrows it further for each row.
                    vorgangsArtSpalteComboBox.Filter = "ID = 1 or ID>=10";
                    break;
                case "EditDatum":
                    // DefaultValue is fixed to the moment this style is created, not to the moment
                    // a row is added. The format then appends the culture's short time to its
                    // short date.
                    c.DefaultValue = DateTime.Now;
                    c.ReadOnly = false;
                    c.Caption = "Datum";
                    cs = base.CreateColumnStyle(c, cs);
                    cs.Format = System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Windows.Forms.Application.CurrentCulture.DateTimeFormat.ShortTimePattern;
                    cs.Control.TextChanged += Datum_TextChanged;
                    cs.Control.DoubleClick += Datum_DoubleClick;
                    cs.AfterCommit += new DataGridAfterCommitEventHandler(Datum_AfterCommit);
                    break;
                case "Korrespondenznr":
                    cs = base.CreateColumnStyle(c, cs);
                    break;
                case "#Auftrag":
                    cs = base.CreateColumnStyle(c, cs);
                    // Without an objektID, no events or filter are attached and the plain base
                    // style is returned.
                    if (cs == null || objektID == null) break;
                    cs.BeforeEdit += Auftrag_BeforeEdit;
                    cs.BeforePaint += Auftrag_BeforePaint;
                    ((GBComboBoxAuftrag)cs.Control).Filter = GBAdresse.AdressenAuftragsFilter((objektID));
                    break;
                case "#Adresse":
                    cs = base.CreateColumnStyle(c, cs);
                    // The address filter is skipped when the setting AlleAdressenFürVorgänge is
                    // on, so every address stays selectable.
                    if (cs == null || objektID == null || GEObüroMain.GBEinstellungen.AlleAdressenFürVorgänge) break;
                    // objektID may carry several order IDs, and all of them go into the address
                    // filter.
                    int[] auftragsids = IdConverter.ConvertToIntArray(objektID);
                    ((GBComboBoxAdresse)cs.Control).Filter = VELVORA.GEObüro.Windows.Forms.Controls.GBAuftrag.AuftragsAdressenFilter(auftragsids);
                    break;
                case "#Rechnungsdaten":
                    cs = base.CreateColumnStyle(c, cs);
                    cs.HeaderText = "Ansatz";
                    break;
                case "Bemerkung":
                    cs = base.CreateColumnStyle(c, new GBDataGridMultiLineTextBoxColumn());
                    break;
                case "#Vorgang#übergeordnet":
                case "Datum":
                case "VorOrtTermin":
                case "Geplant":
                case "AdresseEditierbar":
                case "AuftragEditierbar":
                    break;
                default:
                    cs = base.CreateColumnStyle(c, cs);
                    break;
            }
            if (cs != null)
            {
                // Every non-null style gets the status colouring, not only the Status column.
                cs.BeforePaint += cs_BeforePaint;
                switch (c.ColumnName)
                {
                    case "#GEOgrafHistorie":
                        ((GBDataGridComboBoxColumn)cs).ComboboxTypFormOpening += GBVorgangListe_ComboboxTypFormOpening;
                        cs.HeaderText = ml.ml_string(4682, "GEOgraf-Aktion");
                        break;
                    case "#GEOgrafProjekt":
                        // The column command is constructed on the style, and the instance is not
                        // stored here.
                        new GEOgrafProjektColumnCommand((GBDataGridComboBoxColumn)cs);
                        cs.HeaderText = ml.ml_string(4683, "GEOgraf-Projekt");
                        break;
                }
            }
            return cs;
        }

        /// <summary>
        /// For a row with an order, the query keeps the Vorgangsart IDs that are not assigned to
        /// that order's Auftragsart in GBAuftragsartVorgangsart. Those IDs are then joined into the
        /// combo filter: a result of 1 and 12 gives "(ID = 1 or ID&gt;=10) and (ID in (1,12))". An
        /// empty result uses "ID is null" instead, so only entries without an ID would pass. The id
        /// is interpolated from an int?, so only digits enter the query.
        /// </summary>
        private void Vorgangsart_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
        {
            var id = (e.Row as DataRowView).Row["#Auftrag"] as int?;
            if (id is int)
            {
                string query = $@"select ID from GBVorgangsart
								where ID not in (select #Vorgangsart from GBAuftragsartVorgangsart where #Auftragsart = (select #Auftragsart from GBAuftrag where ID = {id.Value}))";

                using (DataTable table = GBDB.Instance.CreateTableAndFill(query))
                {
                    string filterIds = string.Join(",", table.Select().Select(o => o["ID"].ToString()));
                    vorgangsArtSpalteComboBox.Filter = filterIds.Length == 0 ? "(ID = 1 or ID>=10) and (ID is null)" : "(ID = 1 or ID>=10) and (ID in (" + filterIds + "))";
                }
            }
            else
            {
                vorgangsArtSpalteComboBox.Filter = "ID = 1 or ID>=10";
            }
        }


        private void GBVorgangListe_ComboboxTypFormOpening(object sender, CancelEventArgs e)
        {
            // The cancel is always set, so the combo's own form never opens, even when the row has
            // no history.
            e.Cancel = true;
            GBDataGridComboBoxColumn cs = (GBDataGridComboBoxColumn)sender;
            GBGrid grid = (GBGrid)cs.DataGridTableStyle.DataGrid;
            DataRowView row = (DataRowView)grid.CurrencyManager.Current;

            // Only when a history record is linked does this switch the parent order to its
            // GEOgraf tab and select that record in the tab's first list.
            if (row["#GEOgrafHistorie"] is int)
            {
                GBAuftrag auftrag = GetAuftrag();
                auftrag.tab.SelectedTabPage = auftrag.Geograf;
                ((GBBasisListe)auftrag.FirstControlFrom(auftrag.Geograf)).SetCurrentRow((int)row["#GEOgrafHistorie"]);
            }
        }

        /// <summary>
        /// wenn das Datum leer ist, kann keine neue Zeile hinzugefügt werden!
        /// </summary>
        void Dokument_AddingNewDokument(object sender, CancelEventArgs e)
        {
            // Hti.Row is the row under the last hit test. A negative value means no data row was
            // hit, and adding is then allowed.
            int row = Grid.Hti.Row;
            if (row >= 0)
            {
                DataRowView data = (DataRowView)Grid.CurrencyManager.List[row];
                if (data != null && data["Datum"] is DBNull)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The time of day survives only while the day is unchanged. Moving from day D at 14:30 to
        /// day D+1 sets D+1 at 00:00. lastDatum is always updated afterwards so the next change
        /// compares against it.
        /// </summary>
        private void Datum_TextChanged(object sender, EventArgs e)
        {
            GBDateTimePicker p = sender as GBDateTimePicker;
            if (p.DateTime.Date != lastDatum.Date)
            {
                p.DateTime = p.DateTime.Date;
            }
            lastDatum = p.DateTime;
        }

        private void Datum_DoubleClick(object sender, EventArgs e)
        {
            DataRowView row = Grid.CurrencyManager.Current as DataRowView;
            GBDateTimePicker p = sender as GBDateTimePicker;
            row.BeginEdit();
            // One assignment chain writes the current time into the picker, Datum and EditDatum.
            // Status is then reset to 0.
            p.Value = row["Datum"] = row["EditDatum"] = DateTime.Now;
            row["Status"] = 0;
        }


        void Datum_AfterCommit(object sender, DataGridColumnStyleEventArgs e)
        {
            var rowView = e.Row as DataRowView;
            // After the date is committed, the process manager recomputes date-dependent fields on
            // the underlying DataRow.
            vorgangsManager.SetDatumFor(rowView.Row);
        }

        /// <summary>
        /// Only the two handled statuses change colour. A row marked überschritten always uses the
        /// overdue brush. A planned row is compared at midnight after its planned day, so a process
        /// planned for day D turns overdue from D+1 00:00 onwards. Any other status keeps the
        /// default brush.
        /// </summary>
        void cs_BeforePaint(object sender, DataGridBeforePaintEventArgs e)
        {
            DataRowView row = (DataRowView)e.Row;
            if (row["Status"] is int)
            {
                DateTime geplant;
                switch ((int)row["Status"])
                {
                    case (int)Contracts.VorgangsStatus.überschritten:
                        e.ForeBrush = GBComboBoxVorgang.BRUSH_Überschritten;
                        break;
                    case (int)Contracts.VorgangsStatus.geplant:
                        geplant = (DateTime)row["geplant"];
                        geplant = geplant.Add(-geplant.TimeOfDay).AddDays(1);
                        if (geplant < DateTime.Now)
                            e.ForeBrush = GBComboBoxVorgang.BRUSH_Überschritten;
                        else
                            e.ForeBrush = GBComboBoxVorgang.BRUSH_GeplantPünktlich;
                        break;
                }
            }
        }

        void Auftrag_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
        {
            // Clears any cancel for rows that have no order yet, so an order can still be chosen
            // there.
            if ((e.Row as DataRowView).Row["#Auftrag"] is DBNull)
                e.Cancel = false;
        }

        void Auftrag_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
        {
            // An empty order cell is painted with the window background.
            if ((e.Row as DataRowView).Row["#Auftrag"] is DBNull)
                e.BackBrush = SystemBrushes.Window;
        }

        /// <summary>
        /// The editor and EditDatum lock once the row is stored and has a Datum. Address and order
        /// lock under the same conditions, and additionally only when their editable flag equals
        /// false. A DBNull flag is not equal to false, so it leaves them editable. Vorgangsart is
        /// editable only on new rows, and the listed document, booking, correspondence and GEOgraf
        /// columns are always read-only.
        /// </summary>
        protected override bool isReadOnly(CustomDataGridColumnStyle cs, DataRowView row)
        {
            switch (cs.MappingName)
            {
                case "#Benutzer#Bearbeiter":
                case "EditDatum":
                    return !isNeueZeile(row) && !(row["Datum"] is DBNull);
                case "#Adresse":
                    return row["AdresseEditierbar"].Equals(false) && !isNeueZeile(row) && !(row["Datum"] is DBNull);
                case "#Auftrag":
                    return row["AuftragEditierbar"].Equals(false) && !isNeueZeile(row) && !(row["Datum"] is DBNull);
                case "#Vorgangsart":
                    return !isNeueZeile(row);
                case "#Dokument":
                case "Buchungszeichen":
                case "Korrespondenznr":
                case "#GEOgrafProjekt":
                case "#GEOgrafHistorie":
                    return true;
                default:
                    return base.isReadOnly(cs, row);
            }
        }

        protected override void copyRowColumnData(DataColumn column, object data, DataRow destRow)
        {
            // The correspondence number is never copied to the duplicated row.
            if (column.ColumnName == "Korrespondenznr") return;
            // Types below AuftragFertig are copied as 0. The int cast throws if the source cell is
            // DBNull.
            if (column.ColumnName == "#Vorgangsart" && (int)data < (int)Contracts.Vorgangsart.AuftragFertig)
            {
                data = 0;
            }

            base.copyRowColumnData(column, data, destRow);
        }


        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            var droppedItems = (string[])drgevent.Data.GetData(DataFormats.FileDrop);
        }

        #region Zeitraumbezogene Datensätze

        /// <summary>
        /// For Vorgangsart 2 through 9, an empty Ende cancels editing, so Ende can only be changed
        /// there once a value exists. Other types are not restricted. The row comes from
        /// _bm.Current, not from the event arguments.
        /// </summary>
        void Ende_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
        {
            DataRowView row = _bm.Current as DataRowView;
            object vorgangsart = row.Row["#Vorgangsart"];
            if (vorgangsart is int && (int)vorgangsart >= 2 && (int)vorgangsart <= 9)
                e.Cancel = row.Row["Ende"] is DBNull;
        }

        void Dokument_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
        {
            if (sender.MappingName == "#Dokument")
            {
                DataRowView row = e.Row as DataRowView;
                // With the BSDOKU module licensed, an empty document cell on a writable list is
                // painted with the window background.
                if (GEObüroMain.LizenzManager.Module.BSDOKU
                    && row["#Dokument"] is DBNull)
                {
                    if (!ReadOnly)
                        e.BackBrush = SystemBrushes.Window;
                }
            }
        }

        void cs_AfterCommit(object sender, DataGridColumnStyleEventArgs e)
        {
            DataRowView row = _bm.Current as DataRowView;
            if (row == null) return;

            // The reference date is Datum, falling back to Geplant and then EditDatum. For
            // example, an empty Datum with Geplant set to day D uses day D.
            object datum = row["Datum"] is DBNull ? row["Geplant"] is DBNull ? row["EditDatum"]
                                                                            : row["Geplant"]
                                                        : row["Datum"];
            var mapping = ((DataGridColumnStyle)sender).MappingName;

            switch (mapping)
            {
                // Changing the type stamps _erzeugt and recomputes dates. For new rows that have a
                // reference date, Frist is set to that date plus the type's deadline in days: day
                // D with a deadline of 14 gives D+14.
                case "#Vorgangsart":
                    row.Row["_erzeugt"] = DateTime.Now;
                    vorgangsManager.SetDatumFor(row.Row);
                    if (row.IsNew)
                    {
                        object vorgangsart = row.Row["#Vorgangsart"];
                        if (vorgangsart is int && datum is DateTime)
                        {
                            int frist = new VorgangsartRepository(GBDB.Instance).GetFrist((int)vorgangsart);
                            // A deadline of zero or less leaves Frist and the status untouched.
                            if (frist > 0)
                            {
                                row.Row["Frist"] = ((DateTime)datum).AddDays(frist);
                                vorgangsManager.SetStatus(row.Row);
                            }
                        }
                    }
                    break;
                case "Ende":
                case "Frist":
                    // Only calendar days are compared, so an end on the start day is accepted. An
                    // earlier day clears the edited value and shows an error naming the column
                    // header, and the status is then not recalculated.
                    if (datum is DateTime && !(row[((DataGridColumnStyle)sender).MappingName] is DBNull))
                    {
                        var dtRow = (DateTime)datum;
                        var dtEnde = (DateTime)row[((DataGridColumnStyle)sender).MappingName];
                        if (dtRow.Date > dtEnde.Date)
                        {
                            row[((DataGridColumnStyle)sender).MappingName] = DBNull.Value;
                            ErrorMessage(String.Format(ml.ml_string(2168, "Das {0}-Datum muss hinter dem Start-Datum liegen!"), ((DataGridColumnStyle)sender).HeaderText));
                            break;
                        }
                        vorgangsManager.SetStatus(row.Row);
                    }
                    break;
            }
        }

        #endregion
    }
}
