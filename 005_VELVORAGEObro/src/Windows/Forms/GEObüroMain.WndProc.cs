/*
 * Main-form window handling and several commands. WndProc takes custom client messages and
 * WM_COPYDATA; most of them are queued with BeginInvoke, while the print-queue message is answered
 * directly. Outlook mails and clipboard data are turned into a new Vorgang through the Vorgang
 * edit form, which FillVorgangBearbeiten fills. Access rights are looked up by class name: names
 * not found are cached and get a shared all-permitted right, and a missing Rechtegruppe
 * administrator triggers an emergency grant. Table names are mapped to form names to open MDI
 * forms, old bar layouts are upgraded, and the company filter box is exposed as FirmaId with a
 * change event.
 */
#region

using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraBars;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.DynamicTypeDescriptor;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms.Extensions;
using VELVORA.GEObüro.DatabaseDocumentExport;
using VELVORA.GEObüro.Lizenzen;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.ZipDocumentImport;
using MimeKit;
using Action=System.Action;
using Exception=System.Exception;
using Outlook=Microsoft.Office.Interop.Outlook;
#endregion

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region WndProc
        /// <summary>
        /// kostenordnungsManager sees every message first, and when it returns true neither the
        /// switch nor the base class handles it. Most cases only queue their work with BeginInvoke,
        /// so the handler returns to the sender before that work runs on the UI thread.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (this.kostenordnungsManager.WndProc(ref m))
            {
                return;
            }
            // These locals are declared before the switch so that each case can assign one and
            // capture it in its own queued lambda.
            string entryID;
            IntPtr mailHandle;
            int id;
            string files;
            switch (m.Msg)
            {
                case MSG_PRINTJOB_PROCESSED:
                    BeginInvoke(new MethodInvoker(ShowActivate_ResultFileRead));
                    break;
                case MSG_SET_EMAIL://ClientMsg
                    // The message only has an effect when the BSOUT license module is set.
                    // Otherwise it is dropped and not passed to the base class either.
                    if(LizenzManager.Module.BSOUT)
                    {
                        BeginInvoke(new MethodInvoker(InvokeOutlookMailRead));
                    }
                    break;
                case WM_COPYDATA:
                    // LParam points to a COPYDATASTRUCT: a pointer-sized dwData, then cbData, then
                    // the lpData pointer. cbData is therefore read at offset IntPtr.Size and
                    // lpData at IntPtr.Size * 2. That gives offsets 8 and 16 in a 64-bit process
                    // and 4 and 8 in a 32-bit one.
                    var buffer = new byte[Marshal.ReadInt32(m.LParam, IntPtr.Size)];
                    Marshal.Copy(Marshal.ReadIntPtr(m.LParam, IntPtr.Size * 2), buffer, 0, buffer.Length);
                    // The copied bytes are decoded as ASCII into the entry ID passed to
                    // OutlookDrop. m.Result keeps its default value.
                    entryID = System.Text.Encoding.ASCII.GetString(buffer);
                    BeginInvoke(new MethodInvoker(() => OutlookDrop(entryID)));
                    break;
                case MSG_MAIL_SENT://ClientMsg ShowMail
                    // WParam is treated as the mail handle and handed unchanged to
                    // ShowOutlookMail.
                    mailHandle = m.WParam;
                    BeginInvoke(new MethodInvoker(() => ShowOutlookMail(mailHandle)));
                    break;
                case MSG_FILE_TO_PRINTQ://ClientMsg 
                    // This case runs synchronously because the sender receives the return value of
                    // AddPrintfileToDruckliste as the message result. Both parameters are narrowed
                    // to int.
                    m.Result = AddPrintfileToDruckliste((int)m.WParam, (int)m.LParam);
                    break;
                case MSG_GG_OpenAuftragID://ClientMsg
                    id = (int)m.WParam;
                    BeginInvoke(new MethodInvoker(() => ShowItemForId(id)));
                    // A result of 1 acknowledges the request before ShowItemForId has actually
                    // run.
                    m.Result = new IntPtr(1);
                    break;
                case MSG_GG_SaveDokumente://ClientMsg
                    // The ANSI string behind WParam is read while the message is still being
                    // handled. Only the managed copy is captured for the queued ImportFiles call.
                    files = Marshal.PtrToStringAnsi(m.WParam);
                    BeginInvoke(new MethodInvoker(() => ImportFiles(files)));
                    m.Result = new IntPtr(1);
                    break;
                case 0x111: // WM_COMMAND
                    // A paste command analyses the clipboard and returns without calling the base
                    // class, so the default paste handling is skipped. All other commands go to
                    // the base class.
                    if ((int)m.WParam == ID_EDIT_PASTE)
                    {
                        AnalyseClipboard();
                        return;
                    }

                    base.WndProc(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        bool ShouldSentMailSaved(IntPtr wparam)
        {
            // Immer always saves; Fragen asks the user with yes preselected; any
            // other mode leaves sollSpeichern false.
            GEObüroEinstellungen.EmailSpeichernModi mode = GBEinstellungen.EmailSpeichern;
            bool sollSpeichern = mode == GEObüroEinstellungen.EmailSpeichernModi.Immer;
            if (mode == GEObüroEinstellungen.EmailSpeichernModi.Fragen)
            {
                // In Fragen mode the message's window handle is wrapped for the communicator, and
                // the question is asked with "yes" as the preset answer.
                var communicator = CoreFactory.CreateUserCommunicator(new OutlookWindow(wparam));
                sollSpeichern = communicator.Question("Outlook", ml.ml_string(4885, "E-Mail in GEObüro speichern?"), true);
            }

            return sollSpeichern;
        }

        /// <summary>
        /// Attaches to the running Outlook through the COM running-object table. If no instance is
        /// registered, GetActiveObject throws and the outer catch shows the error. Each ID in
        /// entryIDs is resolved through the MAPI namespace and saved to a file. A Vorgang is then
        /// created as an outgoing mail dated by the item's LastModificationTime. An exception on
        /// one item skips the remaining IDs.
        /// </summary>
        void SaveSentMail()
        {
            try
            {
                Microsoft.Office.Interop.Outlook.Application application =
                    Marshal.GetActiveObject("Outlook.Application") as Microsoft.Office.Interop.Outlook.Application; //liefert MAPI-Application!
                try
                {
                    OutlookMailManager omm = new OutlookMailManager();
                    foreach (string cEntryID in entryIDs)
                    {
                        string entryID = (String)cEntryID;

                        Microsoft.Office.Interop.Outlook.MailItem mi =
                            (Microsoft.Office.Interop.Outlook.MailItem)application.GetNamespace("MAPI").GetItemFromID(entryID, null);
                        OutlookItem oi = new OutlookItem(mi, application, true);
                        string fileName = null;
                        string absender;
                        string bemerkung;
                        EmailInfo EmailAdresse;
                        DateTime sentOn;
                        // fileName starts as null and is set by Save. A file is only treated as
                        // saved if it exists on disk afterwards.
                        omm.Save(ref fileName, out absender, out bemerkung, out EmailAdresse, out sentOn, oi);
                        if (File.Exists(fileName))
                        {
                            Microsoft.Office.Interop.Outlook.MailItem item = oi.Item as Microsoft.Office.Interop.Outlook.MailItem;
                            SetzeVorgang(fileName, absender, false, bemerkung, EmailAdresse, true, item.LastModificationTime);
                        }
                        else
                        {
                            GBControl.ShowErrorMessage(this, String.Format(ml.ml_string(1970, "Die Datei '{0}' konnte nicht gespeichert werden"), fileName));
                        }
                    }
                }
                finally
                {
                    // The COM reference is released in finally, so it is freed even when one of
                    // the items throws.
                    Marshal.ReleaseComObject(application);
                }
            }
            catch (Exception e)
            {
                GBControl.ShowErrorMessage(null, e.Message, Application.ProductName);
            }
        }

        /// <summary>
        /// The GEObüro link format is checked first, so it wins when both formats are present.
        /// Clipboard data in neither format does nothing.
        /// </summary>
        void AnalyseClipboard()
        {
            IDataObject data = Clipboard.GetDataObject();

            if (data.GetDataPresent("GEObüro.Link"))
            {
                UseClipboardGEObüroLink(data);
            }
            else if (data.GetDataPresent("GEObuero.GEOgraf"))
            {
                UseClipboardGEOgrafData(data);
            }
        }

        /// <summary>
        /// Reads the clipboard stream as text in the system default encoding. It collects three IDs
        /// and any file paths from lines of the form key=value. With files, they are zipped into a
        /// temporary archive and the Vorgang edit form is opened as an import. Without files, only
        /// the Auftrag form is opened.
        /// </summary>
        void UseClipboardGEOgrafData(IDataObject dataObject)
        {
            try
            {
                // Splitting on the characters of NewLine separates CR and LF individually, so CRLF
                // line ends produce empty entries. Those entries match no prefix and are ignored.
                string[] geografData = new StreamReader(dataObject.GetData("GEObuero.GEOgraf") as MemoryStream, Encoding.Default).ReadToEnd().Split(Environment.NewLine.ToCharArray());
                var gbAuftragsId = "GEObuero.AuftragID=";
                var geografAuftragsId = "GEOgraf.AuftragID=";
                var geografThreadId = "ThreadID=";
                var dateien = new List<string>();
                foreach (string item in geografData)
                {
                    // Each prefix variable also holds the result: a line "GEOgraf.AuftragID=42"
                    // turns geografAuftragsId into "42". If a key never appears, the variable
                    // keeps its prefix text. Convert.ToInt32 then throws below and the catch shows
                    // the error message.
                    if (item.StartsWith(gbAuftragsId))
                    {
                        gbAuftragsId = item.Replace(gbAuftragsId, "");
                    }
                    else if (item.StartsWith(geografAuftragsId))
                    {
                        geografAuftragsId = item.Replace(geografAuftragsId, "");
                    }
                    else if (item.StartsWith(geografThreadId))
                    {
                        geografThreadId = item.Replace(geografThreadId, "");
                    }
                    else if (item.StartsWith("FILE="))
                    {
                        dateien.Add(item.Replace("FILE=", ""));
                    }
                }
                LogWriter.Trace(Logger, this, "AuftragsID: " + gbAuftragsId);
                LogWriter.Trace(Logger, this, "GEOgrafID: " + geografAuftragsId);
                LogWriter.Trace(Logger, this, "ThreadID: " + geografThreadId);
                LogWriter.Trace(Logger, this, "Dateien: " + string.Join(", ", dateien));
                if (dateien.Count > 0)
                {
                    // The listed files are packed into a fresh .zip under a temporary name, which
                    // becomes the document path of the new Vorgang.
                    var f = GetTempFileNameWithoutExtension() + ".zip";
                    new Zip(f).AddFiles(dateien.ToArray(), false);
                    // Clicking the button opens the Vorgang edit form. Its FormDetail is then
                    // found under the access-right name of that button. If it is not found, the
                    // import IDs are silently not set.
                    barButtonItemVorgangBearbeiten.PerformClick();
                    string name = modulExtender.GetZugriffsrechtName(barButtonItemVorgangBearbeiten);
                    FormDetail detail = FindFormDetail(name, true);
                    if (detail != null)
                    {
                        var vorgTab = (GBVorgang)detail.ObjektControl;
                        vorgTab.DokumentPfad = f;
                        vorgTab.SetImportVorgang(Convert.ToInt32(geografAuftragsId), Convert.ToInt32(geografThreadId), Convert.ToInt32(gbAuftragsId));
                    }
                }
                else
                {
                    ShowMdiForm("Auftrag", gbAuftragsId);
                }
                // The main form is activated on both paths, after the Vorgang or Auftrag form has
                // been opened.
                gbform.Activate();
            }
            catch (Exception exception)
            {
                GBControl.ShowErrorMessage(this, string.Format(ml.ml_string(4886, "Während des GEOgraf-Datenaustauschs kam es zu einem Fehler.\n{0}"), exception.Message), ml.ml_string(2607, "GEOgraf-DatenÜbergabe"));
            }
        }

        void UseClipboardGEObüroLink(IDataObject dataObject)
        {
            try
            {
                // The link text goes to Navigate, and any exception there is swallowed without a
                // message.
                var data = dataObject.GetData("GEObüro.Link") as string;

                Navigate(data);
            }
            catch
            {
            }
        }

        private void SaveEmailToVorgang()
        {
            try
            {
                DateTime datum = DateTime.MinValue;
                string absender;
                string bemerkung;
                EmailInfo emailAdresse;
                bool ausgehend;
                // Saves the item currently selected in Outlook and returns the path of the file
                // written. The direction and date come from that item.
                string fileName = new OutlookMailManager().SaveSelectedItem(out absender, out bemerkung, out emailAdresse, out ausgehend, out datum);
                // Only an existing file leads to a Vorgang; otherwise the path is reported as not
                // saved.
                if (File.Exists(fileName))
                {
                    SetzeVorgang(fileName, absender, false, bemerkung, emailAdresse, ausgehend, datum);
                }
                else
                {
                    GBControl.ShowErrorMessage(this, String.Format(ml.ml_string(1970, "Die Datei '{0}' konnte nicht gespeichert werden"), fileName));
                }
            }
            catch (Exception ex)
            {
                GBControl.ShowErrorMessage(this, ex.Message, "Fehler");
            }
        }
        #endregion
        #region KonfigurationsÄnderung
        protected void OnKonfigurationsAenderung(Konfiguration[] einstellungen)
        {
            // The event is raised only when there are subscribers, and it receives the changed
            // configuration entries unchanged.
            if (KonfigurationsAenderung != null)
            {
                KonfigurationsAenderung(einstellungen);
            }
        }
        #endregion

        #region Fensteraktivierung
        /// <summary>
        /// The given action runs synchronously, so it completes before the queued
        /// EnableFensterOptionen call for the activated form.
        /// </summary>
        public void OnActivatedForm(Form activatedForm, Action action = null)
        {
            TypeDescriptor.CleanUpRef();
            BeginInvoke(new Action(() => EnableFensterOptionen(activatedForm)));
            action?.Invoke();
        }

        public void OnDeactivatedForm(Form deactivatedForm, Action action = null)
        {
            // Deactivation is handled as an activation with no form, so the window options are
            // refreshed for null.
            OnActivatedForm(null, null);
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Any open tooltip is hidden on every command key before the key is processed
            // normally.
            ToolTipManager.HideToolTip();
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region FormDetail-Steuerung
        /// <summary>
        /// Reuses an open Vorgang detail form. If there is none, the edit button is clicked to open
        /// one and the lookup is repeated. The result can still be null.
        /// </summary>
        private static FormDetail GetVorgangsForm()
        {
            FormDetail fd = gbform.FindFormDetail("Vorgang");
            if (fd == null)
            {
                gbform.barButtonItemVorgangBearbeiten.PerformClick();
                fd = gbform.FindFormDetail("Vorgang", true);
            }
            return fd;
        }

        /// <summary>
        /// Fills a new Vorgang from a saved file. It picks the Vorgang type from whether the file
        /// is a mail, sets the address, and builds the remark from the mail info. A null form only
        /// activates the main form.
        /// </summary>
        private static void FillVorgangBearbeiten(string file, string subject, bool adressVorgang,
                                                 string refMailAdresse, EmailInfo bemerkung, bool ausgehend,
                                                 DateTime datum, GBVorgang vorgangBearbeiten)
        {
            if (vorgangBearbeiten != null)
            {
                try
                {
                    vorgangBearbeiten.FindForm().BringToFront();
                    // OnNeu starts a new record before any field is set, so the values below land
                    // in that record.
                    vorgangBearbeiten.OnNeu();

                    vorgangBearbeiten.DokumentPfad = file;

                    // The extension is lower-cased, so "Brief.EML" gives ".eml" and counts as a
                    // mail even without a reference address.
                    string ext = Path.GetExtension(file).ToLower();

                    if (refMailAdresse != null || ext == ".msg" || ext == ".eml")
                    {
                        // The outgoing-mail type is used only when it is configured with an ID
                        // above zero. Otherwise the general email type applies to outgoing mails
                        // as well.
                        vorgangBearbeiten.VorgangsartId = (ausgehend && GBEinstellungen.VorgangsartAusgehendeEmail.ID > 0)
                                                          ? GBEinstellungen.VorgangsartAusgehendeEmail.ID
                                                          : GBEinstellungen.VorgangsartEmail.ID;
                        // When no date was passed in, the Date header is parsed from the file with
                        // MimeKit. If parsing fails, the date stays DateTime.MinValue.
                        if (datum == DateTime.MinValue)
                        {
                            try
                            {
                                datum = MimeMessage.Load(file).Date.LocalDateTime;
                            }
                            catch (Exception)
                            { }
                        }
                    }
                    else
                    {
                        vorgangBearbeiten.VorgangsartId = GBEinstellungen.VorgangsartDateiDrop.ID;
                    }
                    // When SetAdresse reports success, the address just assigned is removed from
                    // the sender and recipient lists before the remark text is built.
                    var result = vorgangBearbeiten.SetAdresse(adressVorgang, refMailAdresse);
                    if (bemerkung != null)
                    {
                        if (result)
                        {
                            bemerkung.Von.Remove(refMailAdresse);
                            bemerkung.An.Remove(refMailAdresse);
                        }
                        if (subject != null)
                        {
                            bemerkung.Subject = subject;
                        }
                        vorgangBearbeiten.BemerkungsText = bemerkung.GetInfo();
                    }
                    vorgangBearbeiten.StartDatumZeit = datum;
                    if (GBEinstellungen.VorgangDokumentAnalyse)
                    {
                        vorgangBearbeiten.ReadParameterFromDokument();
                    }

                }
                catch (OperationCanceledException)
                {
                }
            }
            gbform.Activate();
        }
        #endregion
        #region Zugriffsrechte

        public static bool HasAufrufenRecht(string name)
        {
            GBZugriffsrecht zugriffsrecht = getZugriffsRecht(name, true);
            // A missing right or a missing Aufrufen entry counts as not allowed, and the no-access
            // dialog is shown.
            bool erlaubt = (zugriffsrecht?.Aufrufen?.Erlaubt).GetValueOrDefault();
            if (!erlaubt)
            {
                CoreFactory.CreateUserCommunicator(null).ShowNoAccessToDialog(zugriffsrecht);
            }
            return erlaubt;
        }

        public static GBZugriffsrecht GetZugriffsRecht(Zugriffsrechte dlgName, bool showDebug = true)
        {
            return getZugriffsRecht(dlgName.ToString(), showDebug);
        }

        /// <summary>
        /// Looks the class name up in the current user's rights. A name with no entry is remembered
        /// in warnedRechte and yields the shared all-permitted right, so later calls skip the scan.
        /// An "Objekt" prefix is removed first: Replace strips every occurrence, so "ObjektAuftrag"
        /// becomes "Auftrag".
        /// </summary>
        public static GBZugriffsrecht getZugriffsRecht(string dlgName, bool showDebug = true)
        {
            if (dlgName.StartsWith("Objekt"))
            {
                dlgName = dlgName.Replace("Objekt", "");
            }
            if (warnedRechte.Contains(dlgName))
            {
                return GetZugriffsrechtAlle();
            }
            foreach (GBZugriffsrecht recht in meineRechte.Zugriffsrechte)
            {
                if (recht.ClassName == dlgName)
                {
                    if (recht.ClassName == "Rechtegruppe")
                    {
                        // Emergency rule: if the user may not open or save Rechtegruppe, the
                        // configurations of all groups used by users with an ID other than 0 and
                        // not locked are loaded. If none of them grants both rights, the user's
                        // own right object gets both in memory and a warning is shown.
                        if (!recht.Aufrufen.Erlaubt || !recht.Speichern.Erlaubt)
                        {
                            bool keinVerwalter = true;
                            DataTable konfigurationen = new DataTable();
                            string sql = "\r\nselect konfig\r\nfrom GBRechtegruppe\r\nwhere ID in\r\n(\r\n\tselect #Rechtegruppe\r\n\tfrom GBBenutzer\r\n\twhere ID<>0 and (gesperrt=0 OR gesperrt IS NULL)\r\n)";
                            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
                            {
                                adapter.Fill(konfigurationen);
                            }
                            foreach (DataRow row in konfigurationen.Rows)
                            {
                                foreach (GBZugriffsrecht gruppenRecht in rechtekonfigurationsFactory.CreateDeserializedRechtekonfiguration(row[0].ToString()).Zugriffsrechte)
                                {
                                    if (gruppenRecht.ClassName == "Rechtegruppe" && gruppenRecht.Aufrufen.Erlaubt && gruppenRecht.Speichern.Erlaubt)
                                    {
                                        keinVerwalter = false;
                                        // This break only leaves the inner loop. The outer loop
                                        // keeps reading rows, but keinVerwalter stays false once
                                        // it has been cleared.
                                        break;
                                    }
                                }
                            }
                            if (keinVerwalter)
                            {
                                recht.Aufrufen.Erlaubt = true;
                                recht.Speichern.Erlaubt = true;
                                MessageBox.Show(ml.ml_string(3330, "Achtung: Notfall-Zugriffsrecht !\nBitte räumen Sie mindestens einer Rechtegruppe die Berechtigung zum Ändern der Zugriffsrechte ein!"));
                            }
                        }
                    }
                    return recht;
                }
            }
            warnedRechte.Add(dlgName);
            return GetZugriffsrechtAlle();
        }

        /// <summary>
        /// Created lazily with every permission set. The same static instance is then returned to
        /// every caller.
        /// </summary>
        private static GBZugriffsrecht GetZugriffsrechtAlle()
        {
            if (zugriffsrechtAlle == null)
            {
                zugriffsrechtAlle = new GBZugriffsrecht((string)null);
                zugriffsrechtAlle.SetAll(true);
            }
            return zugriffsrechtAlle;
        }

        private void barButtonItemFernwartung_ItemClick(object sender, ItemClickEventArgs e)
        {
            LogToTrimbleEventOpen(barButtonItemFernwartung);
            // Logs the click and then starts RCClient.exe from the application's base directory.
            LaunchProgram(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RCClient.exe"));
        }

        /// <summary>
        /// config can adjust the ProcessStartInfo before the start. Any failure is shown with the
        /// file path instead of being thrown.
        /// </summary>
        private void LaunchProgram(string filePath, string args = null, Action<ProcessStartInfo> config = null)
        {
            try
            {
                var psi = new ProcessStartInfo(filePath, args);
                config?.Invoke(psi);
                Process.Start(psi);
            }
            catch (Exception ex)
            {
                GBControl.ShowErrorMessage(this, filePath + "\n" + ex.Message);
            }
        }
        #endregion
        #region LayoutUpgrade

        /// <summary>
        /// Adapts a stored bar layout according to the version it was saved with. An empty version
        /// removes the first bar named Abrechnungsmodul. Version 1 removes the calendar and
        /// scheduling links from the Tagebuch menu, and version 7 removes every empty bar except
        /// Schnellzugriff. Other versions are left unchanged, and a non-numeric version makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private void barManager1_LayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
        {
            int? actPreviousVersion = string.IsNullOrEmpty(e.PreviousVersion) ? (int?)null : Convert.ToInt32(e.PreviousVersion);
            if (actPreviousVersion == null)
            {
                for (int i = 0; i < this.barManager1.Bars.Count; i++)
                {
                    if (this.barManager1.Bars[i].BarName == "Abrechnungsmodul")
                    {
                        this.barManager1.Bars.RemoveAt(i);
                        break;
                    }
                }
            }
            else if (actPreviousVersion == 1)
            {
                // The loop runs backwards so RemoveAt does not shift entries that have not been
                // checked yet.
                for (int i = barSubItemTagebuch.ItemLinks.Count - 1; i >= 0; i--)
                {
                    if (barSubItemTagebuch.ItemLinks[i].Item == barButtonItemTerminkalender ||
                        barSubItemTagebuch.ItemLinks[i].Item == barButtonItemEinsatzplanung)
                    {
                        barSubItemTagebuch.ItemLinks.RemoveAt(i);
                    }
                }
            }
            else if (actPreviousVersion == 7)
            {
                for (int i = 0; i < this.barManager1.Bars.Count; i++)
                {
                    Bar bar = this.barManager1.Bars[i];
                    if (bar.ItemLinks.Count == 0 && bar.BarName != "Schnellzugriff")
                    {
                        this.barManager1.Bars.RemoveAt(i);
                        // Stepping back after RemoveAt rechecks index i. For empty bars [A, B], A
                        // is removed at 0 and B, now at 0, is still examined.
                        i--;
                    }
                }
            }
        }
        #endregion

        #region IExecutor Members

        /// <summary>
        /// Only field names containing '#' can be executed. Status prefixes are excluded without
        /// regard to case, and the listed lookup fields are excluded after upper-casing.
        /// "Auftrag#Kunde" gives true, while "#vorgangsstatus" becomes "#VORGANGSSTATUS" and gives
        /// false.
        /// </summary>
        public bool CanExecute(string fieldName)
        {
            if (fieldName == null)
            {
                return false;
            }
            if (fieldName.IndexOf("#") == -1)
            {
                return false;
            }
            if (fieldName.StartsWith("#AppointmentStatus", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (fieldName.StartsWith("#GrenztermineStatus", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            switch (fieldName.ToUpper())
            {
                case "_IST#DAUER":
                case "SOLL#DAUER":
                case "USTSATZ":
                case "#UMSATZSTEUEREINSTELLUNGEN":
                case "#KONTOTYP":
                case "#TERMINARTTYP":
                case "#ARTIKELSTAMM":
                case "#VORGANGSSTATUS":
                case "#ABRECHNUNGSART":
                case "#PANREDE":
                case "#PANREDE#PANREDE2":
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the form that matches a table name. A SelectEventArgs is unwrapped to its element
        /// ID but still passed on to ShowMdiForm. fd stays null for documents, so nothing is
        /// brought to the front for them.
        /// </summary>
        public void Execute(string tableName, object id)
        {
            tableName = GetFormNameFrom(tableName);
            var selectEventArgs = id as SelectEventArgs;
            FormDetail fd = null;

            if (selectEventArgs != null)
            {
                id = selectEventArgs.ElementId;
            }

            // Tagebuch with an (int, DateTime) tuple opens the form and clears the navigator
            // selection. It then loads the view model for exactly that pair.
            if (tableName == "Tagebuch" && id is ValueTuple<int, DateTime> tagebuch)
            {
                fd = ShowMdiForm(tableName, null, null, null, null, true);
                if (fd != null)
                {
                    fd.NavigatorManager.SelectedValue = null;
                    fd.ShowObjekt();
                    ((GBTagebuch)fd.ObjektControl).ViewModel.Load(tagebuch.Item1, tagebuch.Item2);
                }
            }
            else switch (tableName)
            {
               case "Dokument":
                   if (id != null)
                   {
                       // The ID is parsed from its string form, so any value whose text is not an
                       // integer throws here.
                       DokumentenManagement.Instance.OpenDokument(int.Parse(id.ToString()), false, true);
                   }
                    break;
               case "Suche":
                   var values = id as object[];
                   // A search ID can be a plain string or an object array holding the search name
                   // followed by its preset values.
                   var suche = GetSuche(id, values);
                   object[] voreingaben = GetVorbelegungForSuche(values);
                   fd = OpenSuche(suche, voreingaben);
                   break;
               default:
                   fd = ShowMdiForm(tableName, id != null ? id.ToString() : null, null, null, selectEventArgs, false);
                    break;
            }

            if (BaseDataRowViewModel.SystemStarted)
            {
               // Forms are only brought to the front once the system has finished starting.
               fd?.ParentForm?.BringToFront();
            }
        }

        /// <summary>
        /// Returns every element after the first: ["Kunden", 5, "x"] gives [5, "x"]. Null or fewer
        /// than two elements give null.
        /// </summary>
        private object[] GetVorbelegungForSuche(object[] values)
        {
            if (values == null)
            {
                return null;
            }
            if (values.Length < 2)
            {
                return null;
            }
            var voreingaben = new object[values.Length - 1];
            Array.Copy(values, 1, voreingaben, 0, voreingaben.Length);
            return voreingaben;
        }

        private string GetSuche(object id, object[] values)
        {
            // The first array element takes precedence over id. A result that is not a string
            // becomes null through the as cast.
            var suche = values != null ? values[0] : null;
            if (suche == null)
            {
                suche = id;
            }
            return suche as string;
        }

        /// <summary>
        /// Ermittelt den ensprechenden Formularnamen anhand des Tabellennamen
        /// </summary>
        /// <returns></returns>
        private string GetFormNameFrom(string tableName)
        {
            // Ersetzen des Präfix GB in Tabellenname
            if (tableName.StartsWith("GB"))
            {
                // "GBMitarbeiter#VorOrtTermin" loses "GB" here and maps to "Mitarbeiter" below.
                // "GBAuftrag#Kunde" is cut at '#' to "Auftrag".
                tableName = tableName.Substring(2);
            }
            switch (tableName)
            {
                case "Termin":
                    tableName = "Terminkalender";
                    break;
                case "Rechnungsdaten":
                    tableName = "Abrechnungsmodule";
                    break;
                case "MitarbeiterVerantwortlich":
                case "Mitarbeiter#VorOrtTermin":
                    tableName = "Mitarbeiter";
                    break;
            }
            int i = tableName.IndexOf("#");
            return (i != -1) ? tableName.Substring(0, i) : tableName;
        }

        /// <summary>
        /// Whether a double click executes is read from the current settings on every access.
        /// </summary>
        public bool ExecuteOnDoubleClick => GBEinstellungen.ÖffnenMitDoppelklick;
        #endregion

        private void barButtonItemUpdateSuche_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                LogToTrimbleEventOpen(barButtonItemUpdateSuche);
                ShowUpdateInfo(true);
            }
            catch (UnauthorizedAccessException)
            {
                // A missing UpdateSuche right arrives here as UnauthorizedAccessException and
                // shows the no-access dialog. Every other error is reported as an update search
                // error.
                this.userCommunicator.Value.ShowNoAccessToDialog(e);
            }
            catch (Exception ex)
            {
                this.userCommunicator.Value.Error("Suche nach Updates", ex);
            }
        }

        void ShowUpdateInfo(bool forceShow)
        {
            // The maintenance license is checked before the access right, and the update check
            // only runs when both pass.
            LizenzManager.VerifyWartung();
            if (!getZugriffsRecht("UpdateSuche").Aufrufen.Erlaubt)
            {
                throw new UnauthorizedAccessException();
            }
            IoC.Resolve<UpdateChecker>().CheckUpdate(forceShow);
        }

        private void mdiClient_DragOver(object sender, DragEventArgs e)
        {

        }

        #region IExecutable
        public void Execute(string name, int? id)
        {
            // A statistic item whose caption matches the name takes precedence over opening a form
            // of that name.
            BarButtonItem individuelleStatistikItem = GetIndividuelleStatistikItem(name);
            if (individuelleStatistikItem != null)
            {
                individuelleStatistikItem.PerformClick();
            }
            else
            {
                ShowMdiForm(name, id?.ToString());
            }
        }

        private BarButtonItem GetIndividuelleStatistikItem(string name)
        {
            IndividuelleStatistikWrapper wrapper = (IndividuelleStatistikWrapper)barItemExtender.GetWrapper(barSubItemIndividuelleStatistik);
            // The items are rebuilt first, so the search sees the current statistic captions. The
            // first bar button whose caption matches without regard to case is returned.
            wrapper.RebuildItems();
            foreach (BarItem item in barManager1.Items)
            {
                BarButtonItem barButton = item as BarButtonItem;
                if (barButton != null && String.Compare(barButton.Caption, name, true) == 0)
                {
                    return barButton;
                }
            }
            return null;
        }
        #endregion

        #region FirmaLizenz
        /// <summary>
        /// Liefert den Wert des Globalen Filters (FirmaID)
        /// </summary>
        public int? FirmaId
        {
            get
            {
                // Without a filter box there is no global company, and null is returned.
                if (gbform.FirmaFilterCombobox == null)
                {
                    return null;
                }
                else
                {
                    return (int)gbform.FirmaFilterCombobox.SelectedValue;
                }
            }
            set
            {
                // Selects the company in the filter box; without the box nothing changes.
                if (gbform.FirmaFilterCombobox != null)
                {
                    gbform.FirmaFilterCombobox.SelectedValue = value;
                }
            }
        }

        /// <summary>
        /// Event meldet die Veränderung der globalen <see cref="FirmaId"/>
        /// </summary>
        public event EventHandler<FirmaEventArgs> FirmaIdChanged;

        public bool ExistFirma()
        {
            // The answer comes only from the BSMULTIN license module flag.
            return lizenzManager.Module.BSMULTIN;
        }

        private void OnFirmaIdChanged()
        {
            if (this.FirmaIdChanged != null)
            {
                // The event arguments carry the FirmaId read at the moment the event is raised.
                this.FirmaIdChanged(this, new FirmaEventArgs(FirmaId));
            }
        }

        private void HookUpOnFirmaId()
        {
            if (gbform.FirmaFilterCombobox != null)
            {
                // Each call adds another handler, so FirmaIdChanged fires once for every call
                // made.
                gbform.FirmaFilterCombobox.SelectedIndexChanged += (sender, e) => OnFirmaIdChanged();
            }
        }
        #endregion
        /// <summary>
        /// Öffnet den Terminkalender
        /// </summary>
        private void barButtonItemTerminkalender_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowMdiForm("Termin");
        }

        /// <summary>
        /// Öffnet die Einsatzplanung
        /// </summary>
        private void barButtonItemEinsatzplanung_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowMdiForm("Einsatzplanung");
        }

        private void barButtonItemOutlookTerminSync_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowMdiForm("OutlookTerminSync");
        }

        private void barButtonItemFilestreamArchive_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The export requires the Aufrufen right. It is refused while a single company is
            // selected, and the container is disposed once Show returns.
            if (IsAufrufenErlaubt(e))
            {
                if (IsBSMULTINMitFirmenauswahl())
                {
                    userCommunicator.Value.Info("Filestream-Dokumente Export", "Der Export von Filestream-Dokumenten ist nur für \"alle Firmen\" möglich.");
                }
                else
                {
                    try
                    {
                        userCommunicator.Value.Info("Filestream-Dokumente Export", "Nachdem Ihre Filestream-Dokumente in die Zip-Ablage Übertragen wurden, werden die Dateien aus dem Filestream entfernt.\nWir raten Ihnen vor dem Export eine Datenbanksicherung anzulegen.");
                        LogToTrimbleEventOpen(barButtonItemExportDatenbankDokumente);
                        using (var container = DatabaseDocumentsExportConfig.CreateBuilder().Build())
                        {
                            container.Resolve<IViewController>().Show(ViewTypes.DocumentExportParameter);
                        }
                    }
                    catch (Exception ex)
                    {
                        userCommunicator.Value.Error("Filestream-Dokumente Export", ex);
                    }
                }
            }

        }

        private void barButtonItemImportZipDokumente_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Same sequence as the export: rights check, company check, a warning about creating a
            // backup first, and then the import view from a container that is disposed after Show.
            if (IsAufrufenErlaubt(e))
            {
                if (IsBSMULTINMitFirmenauswahl())
                {
                    userCommunicator.Value.Info("Zip-Dokumente Import", "Der Import von Zip-Dokumenten ist nur für \"alle Firmen\" möglich.");
                }
                else
                {
                    try
                    {
                        userCommunicator.Value.Info("Zip-Dokumente Import", "Bitte denken Sie daran, vor dem Import eine Datensicherung von GEObüro zu erstellen.");
                        LogToTrimbleEventOpen(barButtonItemImportZipDokumente);
                        using (var container = new ZipDocumentImportConfig().IoC)
                        {
                            container.Resolve<IViewController>().Show(ViewTypes.ZipImportParameter);
                        }
                    }
                    catch (Exception ex)
                    {
                        userCommunicator.Value.Error("Zip-Dokumente Import", ex);
                    }
                }
            }

        }

        /// <summary>
        /// Exposes the static main form instance as the application's UI controller.
        /// </summary>
        public static IApplicationUIController ApplicationUIController => gbform;

    }
}
