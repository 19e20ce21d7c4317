/*
 * Partial code for a billing control that turns the user's choices of order, cost bearer, output
 * type and VAT into rebuilds of the billing-type list via
 * `abrechnungsartenListe.AbrechnungsHelper`. It skips those rebuilds while the `dataUpdate` or
 * `rejecting` flags are set. Single billing entries are edited in one of two ways. A clone can be
 * edited in a modal form and written back through the helper's Replace methods, followed by
 * `RefreshAnsatz`. Otherwise the entry is shown in an `AbrechnungsartDetailForm` held in the
 * `abrechnungsartForm` field, which is reused while visible and disposed after it closes. New
 * entries come from a billing module, and package entries expand into their sub-entries. Leaving
 * the order combobox or deleting loads the most recently changed Ansatz of the current order from
 * the database, or creates a new one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAbrechnungsmodule
        : AbrechnungsmodulGBObjekt, IBerechnungsInfo, ISettingItemGenerator, IAddBerechnung, IKoStatParameter, IXRechnungParameter
    {
        /// <summary>
        /// Widens the row header only when the table has errors, and never narrows it: a header of
        /// 50 becomes 70, while one of 90 stays at 90.
        /// </summary>
        private void SetRowHeaderWidthForErrorIcon()
        {
            if (!abrechnungsartenListe.DataTable.HasErrors)
            {
                return;
            }

            if (abrechnungsartenListe.DataGrid.RowHeaderWidth >= 70)
            {
                return;
            }

            abrechnungsartenListe.DataGrid.RowHeaderWidth = 70;
        }

        /// <summary>
        /// The OR-assignment keeps a cancel already set by another handler and adds one while
        /// `dataUpdate` is set. The row filter is applied whether or not the rebuild is cancelled.
        /// </summary>
        private void AbrechnungsHelper_BeforeRebuild(object sender, CancelEventArgs e)
        {
            e.Cancel |= dataUpdate;
            SetRowFilter();
        }

        private void Auftrag_DoubleClick(object sender, EventArgs e)
        {
            // When no order is selected, the ID passed on is the string "-1".
            SelectEventArgs se = new SelectEventArgs("Auftrag", (comboboxAuftrag.SelectedValue ?? "-1").ToString());
            OnSelected(se);
        }

        /// <summary>
        /// Only a click on a cell of the "Nummer" column reacts. It opens the invoice form for the
        /// row the currency manager reports as current, and only when that row's `_IsRechnung` flag
        /// is true.
        /// </summary>
        private void DataGrid_MouseUp(object sender, MouseEventArgs e)
        {
            GBGrid dg = (GBGrid)sender;
            DataGrid.HitTestInfo hti = dg.HitTest(e.X, e.Y);

            if (hti.Type == DataGrid.HitTestType.Cell && "Nummer" == dg.TableStyles[0].GridColumnStyles[hti.Column].MappingName)
            {
                DataRowView drv = (DataRowView)dg.CurrencyManager.Current;
                if (drv["_IsRechnung"].Equals(true))
                {
                    GEObüroMain.gbform.ShowMdiForm("Rechnung", drv["ID"].ToString());
                }
            }
        }

        /// <summary>
        /// Drucken ohne gewählten Kostenträger.
        /// </summary>
        private void buttonDrucken_Click(object sender, EventArgs e)
        {
            // Clearing the selection with -1 goes through
            // `comboBoxKostenträger_SelectedIndexChanged`, which sets both cost-bearer IDs to -1
            // before printing when the selection changes.
            comboBoxKostenträger.SelectedValue = -1;
            
            DoPrint(false);
        }

        /// <summary>
        /// Drucken für alle Kostenträger mit Rechnungsnummer, die noch nicht gültig sind.
        /// </summary>
        private void buttonInfoDrucken_Click(object sender, EventArgs e)
        {
            // Each cost bearer that has an invoice number but is not marked valid is selected in
            // turn and printed. Afterwards the selection stays on the last one printed.
            // `RefreshAnsatz` is what resets `Valid` to false.
            foreach (GBComboBoxKostenträger.KostenträgerItem typ in KostenträgerItems)
            {
                if (typ.RechnungsnummerID.HasValue && !typ.Valid)
                {
                    comboBoxKostenträger.SelectedValue = typ.Wert;
                    DoPrint(false);
                }
            }
        }

        private void checkBoxUst_CheckedChanged(object sender, EventArgs e)
        {
            // The VAT mode is set before the rebuild so the rebuilt list uses it, and the list is
            // then flagged as changed.
            adjustUstAbrechnung();
            abrechnungsartenListe.AbrechnungsHelper.Rebuild();
            abrechnungsartenListe.SetChanged();
        }

        private void adjustUstAbrechnung()
        {
            // A checked box with the normal rate gives `hinzufügen`, a checked box with any other
            // rate gives `hinzufügen_erm`, and an unchecked box gives `keine`. The cast assumes
            // the VAT combobox holds `UstSatz` values.
            if (checkBoxUst.Checked.Equals(true))
            {
                UstSatz ustsatz = (UstSatz)comboBoxUmsatzsteuer.SelectedValue;
                UstAbrechnung_ = ustsatz == UstSatz.Normal ? UstAbrechnung.hinzufügen : UstAbrechnung.hinzufügen_erm;
            }
            else
            {
                UstAbrechnung_ = UstAbrechnung.keine;
            }
        }

        /// <summary>
        /// Sicherung des gewählten Ausgabetyps.
        /// </summary>
        private void comboBoxAusgabe_SelectedIndexChanged(object sender, EventArgs e)
        {
            // `Ausgabe` becomes null when nothing is selected. The filter set named after the
            // output type is activated only for a non-null value.
            Ausgabe = (comboBoxAusgabe.SelectedIndex != -1) ? (RechnungsAusgabe)comboBoxAusgabe.SelectedValue : null;
            if (Ausgabe != null)
            {
                abrechnungsartenListe.ActivateFilterSet(Ausgabe.Name);
            }
            // The rebuild is skipped while data is being loaded or rejected, so those flows
            // control when the list is rebuilt.
            if (!dataUpdate && !rejecting)
            {
                abrechnungsartenListe.AbrechnungsHelper.Rebuild();
            }
        }

        protected override void afterDeleted()
        {
            // After a delete this runs the same reset, select-last and refresh sequence as
            // `AdjustAnsatz`, so the control ends on the latest remaining Ansatz or a new one.
            base.afterDeleted();

            ResetAnsatz();
            SelectLastUsedAnsatz();
            RefreshAnsatzProperties();
        }

        /// <summary>
        /// Aktivierung des gewählten Kostenträgers.
        /// </summary>
        private void comboBoxKostenträger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Anything other than a `KostenträgerItem`, including no selection, sets both IDs to
            // -1, which `comboBoxKostenträger_DoubleClick` treats as having no address.
            if (comboBoxKostenträger.SelectedItem is GBComboBoxKostenträger.KostenträgerItem typ)
            {
                KostenträgerAdressID = typ.KostenträgerAdressID;
                KostenträgerID = typ.KostenträgerID;
            }
            else
            {
                KostenträgerAdressID= -1;
                KostenträgerID= -1;
            }

            if (!dataUpdate && !rejecting)
            {
                AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
                SetInfo();
            }
        }
        
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Wenn in dieser Situation geschlossen wird, gibt es Fehler.
            if (isCreatingRechnung || dataUpdate || abrechnungsartenListe.AbrechnungsHelper.IsRebuilding)
            {
                // Of the three blocking states, only invoice creation tells the user why closing
                // was refused.
                if ( isCreatingRechnung )
                {
                    userCommunicator.Info("Rechnung erstellen", "Bitte beenden Sie zuerst den Prozess zur Erstellung der Rechnung, damit sie den Dialog schließen können.");
                }
                e.Cancel = true;
                return;
            }

            // The Leave handler is detached only when the close goes ahead, so a cancelled close
            // keeps it active.
            comboboxAuftrag.Leave -= Auftrag_Leave_LoadAnsatzCombobox;
        }

        /// <summary>
        ///     Alle Dateinamen der GBU werden zurück geleifert.
        /// </summary>        
        private string[] GetGbuFiles()
        {
            // Reads the document reference of each process record with this process type and no
            // end value. Each reference is resolved to a file path, and an empty array is returned
            // when nothing matches.
            string sql = "SELECT #Dokument FROM GBVorgang WHERE #Vorgangsart=10001 AND ENDE IS NULL;";
            List<string> files = new List<string>();
            OleDbCommand cmm = GBDB.Instance.CreateCommand(sql);

            using (OleDbDataReader rdr = cmm.ExecuteReader())
            {
                while (rdr.Read())
                {
                    // The cast expects the column to hold a non-null integer.
                    int guid = (int)rdr[0];
                    string filename = DokumentenManagement.Instance.GetDokumentFilePath(guid, true, false, null);
                    files.Add(filename);
                }
            }
            return files.ToArray();
        }
        
        /// <summary>
        ///     Bei Änderung der Abrechnungsart die Anzeige aktualisieren.
        /// </summary>
        private void abrechnungsartForm_AbrechnungsartChanged(object sender, EventArgs e)
        {
            RefreshAnsatz();
        }

        /// <summary>
        ///     Das Aktualisieren der Bildschirmanzeige auslösen.
        /// </summary>
        public void RefreshAnsatz()
        {
            // Alle Kostenträger als ungültig markieren.
            foreach (IKostenträgerItem typ in KostenträgerItems)
            {
                typ.Valid = false;
            }
            comboBoxKostenträger.Redraw();

            // Module tables are refreshed before the rebuild so the rebuild works on current data.
            abrechnungsartenListe.AbrechnungsHelper.RefreshModulTables();
            abrechnungsartenListe.AbrechnungsHelper.Rebuild();
        }

        /// <summary>
        ///     Eine Aenderung der GB-Konfiguration wurde vorgenommen.
        /// </summary>
        /// <param name="einstellungen">Die Liste der aktuellen Einstellungen.</param>
        private void gbform_KonfigurationsAenderung(VELVORA.GEObüro.Parameter.Konfiguration[] einstellungen)
        {
            // After a configuration change the list is rebuilt and the output-type choices are
            // reloaded.
            AbrechnungsartenListe.AbrechnungsHelper.Rebuild();
            comboBoxAusgabe.Requery();
        }

        private int GetIDWert(object o)
        {
            // A boxed int is returned unchanged. Any other value, including null, gives -1.
            if (o is int) return (int)o;
            return -1;
        }
        
        /// <summary>
        ///     Ruft die XMLKonfigurationChanged auf.
        /// </summary>
        /// <param name="e">Parameter der Ereignis-Methode.</param>
        protected void OnXMLKonfigurationChanged(EventArgs e)
        {
            if (XMLKonfigurationChanged != null)
            {
                XMLKonfigurationChanged(this, e);
            }
        }

        /// <summary>
        /// Nothing happens when no template path is returned. An existing file is opened through
        /// `FileManager`, and a missing one is reported to the user.
        /// </summary>
        private void htmlVorlageBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filePath = GetHtmlVorlage();
            if (string.IsNullOrEmpty(filePath)) return;

            if (File.Exists(filePath))
            {
                OpenAs(filePath);
            }
            else
            {
                userCommunicator.Info("HTML-Vorlage bearbeiten", "Die Datei \"" + filePath + "\" konnte nicht gefunden werden.");
            }
        }

        private void OpenAs(string filePath)
        {
            new FileManager(filePath).OpenAs();
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Expects the closing form's first control to be an `HtmlEditControl` and its `Tag` to
            // hold the file path. The save question appears only when the editor content was
            // modified.
            Form frm = (Form)sender;
            HtmlEditControl html = (HtmlEditControl)frm.Controls[0];
            if (html.IsModified && CoreFactory.CreateUserCommunicator(this).Question(((Form)sender).Text,
                ml.ml_string(4637, "Soll die Datei gespeichert werden?"), true))
            {
                html.SaveDocumentAs((string)frm.Tag);
            }
        }

        private void rTFVorlageBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filePath = GetRtfVorlage();
            if (string.IsNullOrEmpty(filePath)) return;

            if (File.Exists(filePath))
            {
                // The RTF file is opened with whatever program the system associates with it.
                Process.Start(filePath);
            }
            else
            {
                userCommunicator.Info("RTF-Vorlage bearbeiten", "Die Datei \"" + filePath + "\" konnte nicht gefunden werden.");
            }
        }

        /// <summary>
        ///     Die CSS-Datei öffnen.
        /// </summary>
        private void EditCssFile()
        {
            // The CSS file sits under the configured base path. If it is missing, an empty one is
            // created and its stream closed so the opened program can access it.
            string cssFile = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "HTML\\rech_kunden.css");

            if (!File.Exists(cssFile))
            {
                File.Create(cssFile).Close();
            }

            Process.Start(cssFile);
        }

        private void contextMenuStripAusgabe_Opening(object sender, CancelEventArgs e)
        {
            // Without an output type the context menu does not open.
            if (Ausgabe == null) e.Cancel = true;
        }

        private void comboBoxKostenträger_KostenträgerItemsChanged(object sender, EventArgs e)
        {
            // Passes the current cost-bearer IDs to the split logic and resets the split manager
            // when the list is empty. Selecting index 0 when items exist triggers
            // `comboBoxKostenträger_SelectedIndexChanged`.
            BaseAufteilung.KtIDs = KostenträgerIDs;
            if (KostenträgerIDs.Length == 0) AufteilungsBerechnung.AufteilungsManager.Reset();
            if (comboBoxKostenträger.Items.Count > 0)
            {
                comboBoxKostenträger.SelectedIndex = 0;
            }
            SetInfo();
        }

        private void comboBoxKostenträger_DoubleClick(object sender, EventArgs e)
        {
            // -1 means no cost bearer is selected, so no address is opened.
            if (KostenträgerAdressID != -1)
            {
                SelectEventArgs se = new SelectEventArgs("Adresse", KostenträgerAdressID.ToString());
                OnSelected(se);
            }
        }

        private void buttonInfo_Click(object sender, EventArgs e)
        {
            panelInfo.Visible = false;
        }
        
        private void labelInfo_MouseHover(object sender, EventArgs e)
        {
            // The info label turns a brighter red while hovered and returns to dark red on leave.
            labelInfo.BackColor = Color.Red;
            labelInfo.ForeColor = Color.White;
        }
        
        private void labelInfo_MouseLeave(object sender, EventArgs e)
        {
            labelInfo.BackColor = Color.DarkRed;
            labelInfo.ForeColor = Color.White;
        }
        
        private void labelInfo_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu appears at the click point, taken relative to the label.
            contextMenuStripInfo.Show(labelInfo, e.Location);
        }

        #region Leistungsdetails
        /// <summary>
        /// Returns a factory rather than a form, so `EditBerechnung` can build the form around its
        /// clone. The "{0}" in the title is later replaced with the owner's short name and name.
        /// </summary>
        private Func<AbrechnungsartBerechnung, HtmlBodyEditForm> CreateRabattForm()
        {
            return (editBerechnung) =>
            {
                HtmlBodyEditForm form = new HtmlBodyEditForm(editBerechnung);
                form.Text = ml.ml_string(4638, "{0} - Rabattdetails");
                return form;
            };
        }

        private void abrechnungsartenListe_RabattSelected(object sender, EventArgs e)
        {
            AbrechnungsartBerechnung berechnung = AbrechnungsartenListe.SelectedAbrechnung;

            // Only article entries carry a discount calculation; other entry types are ignored.
            // The original discount is passed to `ApplyPropertyBerechnung` so the helper can
            // replace it with the edited clone.
            if (berechnung is ArtikelBerechnung)
            {
                RabattBerechnung rabattBerechnung = ((ArtikelBerechnung)berechnung).RabattBerechnung;

                EditBerechnung(rabattBerechnung, CreateRabattForm(), ApplyPropertyBerechnung(rabattBerechnung));
            }
        }

        private static Func<AbrechnungsartBerechnung, Form> CreateAufteilungsForm()
        {
            return (editBerechnung) =>
            {
                // The clone must be an `AufteilungsBerechnung`, because the cast throws for any
                // other type.
                AufteilungsDetailForm form = new AufteilungsDetailForm((AufteilungsBerechnung)editBerechnung);
                form.Text = ml.ml_string(4639, "{0} - Aufteilungsdetails");
                return form;
            };
        }

        private void abrechnungsartenListe_AufteilungSelected(object sender, EventArgs e)
        {
            // Assumes the selected entry is an `AufteilbareBerechnung`. Any other type makes the
            // cast throw `InvalidCastException`.
            AufteilungsBerechnung aufteilungsBerechnung = ((AufteilbareBerechnung)AbrechnungsartenListe.SelectedAbrechnung).AufteilungsBerechnung;

            EditBerechnung(aufteilungsBerechnung, CreateAufteilungsForm(), ApplyPropertyBerechnung(aufteilungsBerechnung));
        }
        
        /// <summary>
        /// Both closures capture the source entry, so once the dialog returns OK the helper can
        /// swap it for the edited clone. This one replaces a property of an entry, while
        /// `ApplyBerechnung` replaces the whole entry.
        /// </summary>
        private Action<AbrechnungsartBerechnung> ApplyPropertyBerechnung(AbrechnungsartBerechnung srcBerechnung)
        {
            return (editBerechnung) => 
            {
                AbrechnungsartenListe.AbrechnungsHelper.ReplaceLeistungsProperty(srcBerechnung, editBerechnung);
            };
        }

        private Action<AbrechnungsartBerechnung> ApplyBerechnung(AbrechnungsartBerechnung berechnung)
        {
            return (editBerechnung) =>
            {
                AbrechnungsartenListe.AbrechnungsHelper.ReplaceAbrechnungsartBerechnung(berechnung, editBerechnung);
            };
        }

        private void abrechnungsartenListe_AbrechnungsartSelected(object sender, EventArgs e)
        {
             // The event sender is the entry itself. The as-cast yields null for any other sender,
             // and `OpenLeistung` ignores null.
             AbrechnungSelectedEventArgs args = (AbrechnungSelectedEventArgs)e;
             AbrechnungsartBerechnung berechnung = sender as AbrechnungsartBerechnung;

             OpenLeistung(berechnung, args.Added);
        }
        
        /// <summary>
        /// A child entry is first moved up to its nearest control-backed ancestor. For example, a
        /// plain child of an `IControlBerechnung` parent becomes that parent and goes to the detail
        /// form. Standard entries open in the modal HTML form, but only when they were not just
        /// added.
        /// </summary>
        private void OpenLeistung(AbrechnungsartBerechnung berechnung, bool added, bool forceLoadDefaultValues = false)
        {
            if (berechnung != null)
            {
                if (berechnung.Parent != null)
                    berechnung = GetControlBerechnung(berechnung);

                if (IsBerechnungForStandardControl(berechnung))
                {
                    if (!added)
                    {
                        var createForm = CreateLeistungsForm();
                        var apply = ApplyBerechnung(berechnung);
                        EditBerechnung(berechnung, createForm, apply);
                    }
                }
                else
                {
                    // A control entry that still has a parent is shown through that parent.
                    var inOwn = berechnung.Parent ?? berechnung;

                    ShowAbrechnungsartNonModal(inOwn, true, added, false, forceLoadDefaultValues);
                }
            }
        }

        /// <summary>
        /// Article entries count as standard even when they also implement `IControlBerechnung`.
        /// </summary>
        private bool IsBerechnungForStandardControl(AbrechnungsartBerechnung berechnung)
        {
            return berechnung is ArtikelBerechnung
                   || !(berechnung is IControlBerechnung);
        }

        private AbrechnungsartBerechnung GetControlBerechnung(AbrechnungsartBerechnung berechnung)
        {
            // Stops at the first `IControlBerechnung` or at the root. An entry that already
            // implements the interface is returned unchanged.
            while (berechnung.Parent != null
                   && !(berechnung is IControlBerechnung))
            {
                berechnung = berechnung.Parent;
            }

            return berechnung;
        }

        private Func<AbrechnungsartBerechnung, HtmlBodyEditForm> CreateLeistungsForm()
        {
            return (berechnung) =>
            {
                HtmlBodyEditForm form = new HtmlBodyEditForm(berechnung);

                // The form shows the display name. With the auto-close setting on, it confirms
                // itself with OK as soon as it appears.
                form.ShowAnzeigeName = true;

                if (closeAbrechnungsartDialogAfterOpenWithOk)
                {
                    form.Shown += OnShownDialog_CloseByOkButton;
                }

                return form;
            };
        }
        #endregion

        private void EditBerechnung(AbrechnungsartBerechnung srcBerechnung, 
                                    Func<AbrechnungsartBerechnung, Form> createForm, 
                                    Action<AbrechnungsartBerechnung> accept)
        {
            // Editing works on a clone, so Cancel leaves the source untouched. `accept` and
            // `RefreshAnsatz` run only after OK.
            AbrechnungsartBerechnung editBerechnung = (AbrechnungsartBerechnung)srcBerechnung.Clone();

            using (Form form = createForm(editBerechnung))
            {
                // Fills the "{0}" placeholder of the factory's title with the owner's short name
                // and name.
                string owner = string.Format("{0} / {1}", srcBerechnung.Owner.Kurzname, srcBerechnung.Owner.Name);
                form.Text = string.Format(form.Text, owner);
                form.Owner = FindForm();
                form.Name = "LeistungsForm";

                int index;
                using (GBComboBoxArtikelstamm combobox = new GBComboBoxArtikelstamm())
                {
                    // A temporary article combobox provides the image index for the entry and is
                    // disposed at once. An index of -1 means the form keeps its default icon.
                    index = combobox.GetImageIndex(editBerechnung.GUID, editBerechnung.Abrechnungsmodul.Klassenname, editBerechnung.Farbe, editBerechnung.Icon);
                }

                if (index != -1)
                {
                    // The bitmap is disposed once the icon handle has been created from it.
                    using (Bitmap b = new Bitmap(ImageListManager.ImageList.Images[index]))
                        form.Icon = Icon.FromHandle(b.GetHicon());
                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    accept(editBerechnung);
                    RefreshAnsatz();
                }
            }
        }

        private void ShowAbrechnungsartNonModal(AbrechnungsartBerechnung berechnung,
                                                bool showEmptyControl,
                                                bool added, 
                                                bool showAufteilung,
                                                bool forceLoadDefaultValues)
        {
            ShowAbrechnungsart(berechnung, 
                               showEmptyControl, 
                               added, 
                               modal: false, 
                               showAufteilung, 
                               forceLoadDefaultValues);
        }
        
        private void ShowAbrechnungsart(AbrechnungsartBerechnung abrechnungsart, 
                                        bool showEmptyControl, 
                                        bool added, 
                                        bool modal, 
                                        bool showAufteilung,
                                        bool forceLoadDefaultValues)
        {
            // If the detail form is already visible, the entry is only loaded into it and no
            // further dialog is shown.
            if (IsÜbernehmenGeklickt(abrechnungsart)) return;

            // A newly added plain entry, meaning one that is not control-backed, ancillary-cost or
            // empty-control, is only selected in the grid without opening a dialog.
            if (added &&
                !(abrechnungsart is IControlBerechnung) &&
                !(abrechnungsart is NebenkostenBerechnung) &&
                !(abrechnungsart is IEmptyControlBerechnung))
            {
                TrySelectCellWith(abrechnungsart);
            }
            else
            {
                TryRecreateAbrechnungsForm();

                abrechnungsartForm.AbrechnungsartDetailControl.ShowAufteilung = showAufteilung;

                // The dialog opens only for an empty-control request, an added entry or a split
                // view. `OpenLeistung` always passes true for the empty-control request.
                if (showEmptyControl || added || showAufteilung)
                {
                    if (showAufteilung)
                    {
                        abrechnungsartForm.Shown += (s, e2) => { abrechnungsartForm.FocusDockPanelAufteilung(); };
                    }

                    // Removing the handler before adding it back keeps at most one auto-close
                    // subscription on a reused form.
                    abrechnungsartForm.Shown -= OnShownDialog_CloseByOkButton;
                    if (closeAbrechnungsartDialogAfterOpenWithOk)
                    {
                        abrechnungsartForm.Shown += OnShownDialog_CloseByOkButton;
                    }

                    DialogResult dialogResult = abrechnungsartForm.ShowDialog(added, abrechnungsart, forceLoadDefaultValues);
                    // Any result other than OK counts as cancelled.
                    lastAbrechnungsartCancelled = !(dialogResult == DialogResult.OK);
                }
            }
        }

        private bool IsÜbernehmenGeklickt(AbrechnungsartBerechnung abrechnungsart)
        {
            // Without a form the null-conditional access gives false.
            bool ÜbernehmenGeklickt = abrechnungsartForm?.Visible ?? false;
            if (ÜbernehmenGeklickt)
            {
                abrechnungsartForm.AbrechnungsartDetailControl.SetAbrechnung(abrechnungsart);
            }

            return ÜbernehmenGeklickt;
        }

        private void TryRecreateAbrechnungsForm()
        {
            // A visible form is reused. Otherwise a new one is created, wired for close and change
            // notifications, and owned by the containing form.
            if (abrechnungsartForm != null && abrechnungsartForm.Visible)
            {
                return;
            }

            abrechnungsartForm = new AbrechnungsartDetailForm();
            abrechnungsartForm.FormClosed += abrechnungsartForm_FormClosed;
            abrechnungsartForm.AbrechnungsartChanged += abrechnungsartForm_AbrechnungsartChanged;
            abrechnungsartForm.Owner = FindForm();
        }

        private void TrySelectCellWith(AbrechnungsartBerechnung abrechnungsart)
        {
            // Searches the current view by reference equality on the hidden entry column and makes
            // the first match the current cell in column 0. Nothing changes when the list is not a
            // `DataView` or nothing matches.
            DataView dv = abrechnungsartenListe.DataGrid.CurrencyManager.List as DataView;
            if (dv != null)
            {
                for (int index = 0; index < dv.Count; index++)
                {
                    if (dv[index]["_AbrechnungsartBerechnung"] == abrechnungsart)
                    {
                        abrechnungsartenListe.DataGrid.CurrentCell = new DataGridCell(index, 0);
                        break;
                    }
                }
            }
        }

        private void OnShownDialog_CloseByOkButton(object sender, EventArgs e)
        {
            Form frm = (Form)sender;

            // `BeginInvoke` postpones the close until the `Shown` handling has finished, so the
            // form sets OK and closes right after it appears.
            frm.BeginInvoke((MethodInvoker)(() => 
            {
                frm.DialogResult = DialogResult.OK;
                frm.Close();
            }));
        }
        
        private void abrechnungsartForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Cleanup is queued so it runs after the close event has been handled. Setting the
            // field to null makes `TryRecreateAbrechnungsForm` build a fresh form next time.
            BeginInvoke((MethodInvoker)(() =>
            {
                if (abrechnungsartForm != null)
                {
                    abrechnungsartForm.FormClosed -= abrechnungsartForm_FormClosed;
                    abrechnungsartForm.AbrechnungsartChanged -= abrechnungsartForm_AbrechnungsartChanged;
                    abrechnungsartForm.Shown -= OnShownDialog_CloseByOkButton;

                    abrechnungsartForm.Dispose();
                    abrechnungsartForm = null;
                }
            }));
        }

        private AbrechnungsartBerechnung AddAbrechnung(string guid, int rechnungsmodulID)
        {
            AbrechnungsartBerechnung dlg = null;

            // For this one GUID, an entry already in the current list is opened through
            // `OnAbrechnungSelected` instead of being added again, and null is returned.
            if (guid == "c8d24009-febd-4f6a-bcc3-66fe7b0fa671")
            {
                foreach (AbrechnungsartBerechnung b in abrechnungsartenListe.AbrechnungsHelper.CurrentBerechnungen)
                {
                    if (b.GUID.ToString() == guid)
                    {
                        abrechnungsartenListe.OnAbrechnungSelected(b, false);
                        guid = null; //vermeide Doppelungen, da es ja schon vorhanden ist.
                        break;
                    }
                }
            }

            if (guid != null)
            {
                dlg = AddBerechnungToList(guid, rechnungsmodulID, quiet: false);
            }

            return dlg;
        }

        public AbrechnungsartBerechnung AddBerechnungToList(string guid, int rechnungsmodulID, bool quiet)
        {
            // The module is loaded from the database by its ID and creates the entry for the GUID.
            IAbrechnungsmodul modul = Abrechnungsmodul.CreateDBAbrechnungsmodul(rechnungsmodulID);
            return AddAbrechnung(guid, modul, quiet);
        }

        private AbrechnungsartBerechnung AddAbrechnung(string guid, IAbrechnungsmodul modul, bool quiet)
        {
            AbrechnungsartBerechnung berechnung = modul.CreateBerechnung(guid);
            
            // A package adds each sub-GUID recursively and quietly with the same module, then
            // rebuilds once. The package entry itself is returned but not added to the list.
            if (berechnung is PackageBerechnung)
            {
                foreach (string subGuid in ((PackageBerechnung)berechnung).Guids)
                {
                    AddAbrechnung(subGuid, modul, quiet: true);
                }

                abrechnungsartenListe.AbrechnungsHelper.Rebuild();
            }
            else
            {
                // With automatic position numbering on, a new single entry is placed on level 1.
                if (AnsatzKonfigurationen.PositionsnummernAutomatik)
                    berechnung.Ebene = 1;

                abrechnungsartenListe.AddAbrechnungsartBerechnung(berechnung, quiet);
            }

            return berechnung;
        }
        
        /// <summary>
        ///     Wählt den zuletzt benutzten Ansatz aus.
        /// </summary>
        private void SelectLastUsedAnsatz()
        {
            // Does nothing when no order is set (ID -1). Otherwise the most recently changed
            // Ansatz of the order is selected, or a new one is created when none exists.
            if (AuftragsID != -1)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    var sql = $"SELECT TOP 1 ID FROM GBRechnungsdaten WHERE #Auftrag={AuftragsID} order by geändert_am desc";
                    OleDbCommand cmmADate = GBDB.Instance.CreateCommand(sql);
                    
                    // Stays -1 when the query returns no row, which leads to `Addnew`.
                    object obj = -1;
                    using (OleDbDataReader rdr = cmmADate.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            obj = rdr[0];
                        }
                    }

                    FormDetail fd = (FormDetail)FindForm();
                    // The form's `SaveDialogYesNo` flag is true only while the Ansatz is being
                    // selected or created.
                    fd.SaveDialogYesNo = true;
                    if (obj == null || obj.Equals(-1))
                    {
                        // Es gibt keinen letzten Ansatz. Einen neuen anlegen.
                        Addnew();
                    }
                    else
                    {
                        comboBoxAnsatz.SelectedValue = obj;
                    }
                    fd.SaveDialogYesNo = false;
                }
                finally
                {
                    // The wait cursor is restored even when the query or selection throws.
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void Auftrag_Leave_LoadAnsatzCombobox(object sender, EventArgs e)
        {
            // Loading waits until the control is ready, and `BeginInvoke` needs a created handle.
            if (!ReadyForLoading) return;
            if (!IsHandleCreated) return;

            // Deferred so it runs after the Leave event finishes, when focus has settled on the
            // next control.
            BeginInvoke(new Action(LoadWhileLeaveCombobox));
        }

        private void LoadWhileLeaveCombobox()
        {
            FormDetail formDetail = (FormDetail)FindForm();
            // Runs only when focus is not being reset and is inside the MDI area. If focus landed
            // on the Ansatz combobox, the form skips its next `SelectedIndexChanged` load.
            if (!formDetail.IsResetingFocusedControl && formDetail.IsFocusedControlInsideMdi())
            {
                formDetail.dontLoadForTheNextSelectedIndexChanged = formDetail.FocusedControl == comboBoxAnsatz;

                AdjustAnsatz();
            }
        }

        private void AdjustAnsatz()
        {
            // Reloads only when the order differs from `LastAuftragsID`, so leaving the combobox
            // without a change keeps the current Ansatz.
            if (AuftragsID != LastAuftragsID)
            {
                ResetAnsatz();
                SelectLastUsedAnsatz();
                RefreshAnsatzProperties();
            }
        }
    }
}
