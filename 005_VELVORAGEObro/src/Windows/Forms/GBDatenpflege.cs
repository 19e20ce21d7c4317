/*
 * Shows a maintenance dialog whose eight checkable items each start one database upkeep job:
 * address conversion, rebuilding the address word index, reformatting phone numbers, breaking
 * circular parent references, reindexing, shrinking, IBAN migration and removing unreferenced
 * documents. The static DoIt and Do entry points build the form with a preset Aktion mask that the
 * constructor turns into checked items. Start, clicked by the user or automatically on activation,
 * runs each checked job in index order through doPflege and closes the form with DialogResult.OK.
 * The jobs share one progress bar, which HandleStatusBar sizes per job and which the owner-drawn
 * status bar panel positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class GBDatenpflege : ModalForm
    {
        #region Fields

        private StatusBar statusBar1;
        public StatusBarPanel ProgressBarPanel;
        private GBLabel labelInfo;
        private ProgressBar progressBar1;
        private GBButton Start;
        private Container components = null;
        private CheckedListBox checkedListBox;
        /// <summary>
        /// Shared by the word index rebuild and the phone number refresh.
        /// </summary>
        private AdressDataManager adressDataManager = new AdressDataManager();
        /// <summary>
        /// When true, OnActivated clicks Start by itself, so the jobs run without user input.
        /// </summary>
        private bool autoStart;

        #endregion Fields

        #region Methods

        /// <summary>
        /// True when GBAdresseWortindex has at least one row with a non-null #Adresse; count
        /// ignores nulls.
        /// </summary>
        static bool ExistsAdresseWortIndex()
        {
            return Convert.ToInt32(GBDB.Instance.CreateCommand("SELECT count(#Adresse) FROM GBAdresseWortindex").ExecuteScalar()) > 0;
        }

        /// <summary>
        /// Returns true without showing the form when nothing needs doing: with the flag set, when
        /// the word index already has entries; otherwise, when the user lacks the "Datenpflege"
        /// right. Otherwise it opens the dialog with the word index, phone number and circle check
        /// items preselected and returns its result.
        /// </summary>
        public static bool DoIt(bool onlyOpenWhenAdressenwortIndexIsMissing)
        {
            if (onlyOpenWhenAdressenwortIndexIsMissing)
            {
                if (ExistsAdresseWortIndex())
                {
                    return true;
                }
            }
            else
            {
                if (!GEObüroMain.HasAufrufenRecht("Datenpflege"))
                {
                    return true;
                }
            }

            return Do(Aktion.AdressWortIndex | Aktion.PhoneNumbers | Aktion.CheckCircles, false, GEObüroMain.gbform);
        }

        /// <summary>
        /// With no parent the form runs as the application's main form on its own message loop,
        /// centered and in the taskbar; otherwise it is shown modally. True only when Start_Click
        /// has finished the jobs and set DialogResult.OK.
        /// </summary>
        public static bool Do(Aktion aktionen, bool autoStart, Form parent)
        {
            var gBDatenpflege = new GBDatenpflege(aktionen, autoStart);

            if (parent == null)
            {
                gBDatenpflege.StartPosition = FormStartPosition.CenterScreen;
                gBDatenpflege.ShowInTaskbar = true;
                Application.Run(gBDatenpflege);
            }
            else
            {
                gBDatenpflege.ShowDialog(parent);
            }

            return gBDatenpflege.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// Item i of the list is checked when the i-th value of Aktion is set in the mask.
        /// Enum.GetValues sorts by value, so index 0 is Adresskonvertierung (1) and index 7 is
        /// DeleteDocuments (128). Example: mask 2|4|8 = 14; i=1 gives 2 &amp; 14 = 2, checked; i=0
        /// gives 1 &amp; 14 = 0, not checked.
        /// </summary>
        private GBDatenpflege(Aktion aktionen, bool autoStart)
        {
            this.autoStart = autoStart;

            Icon = Icons16.Datenbankbereinigng_16x16.ConvertToIcon(16);

            InitializeComponent();

            // Making the progress bar a child of the status bar lets statusBar_DrawItem place it
            // over the owner-drawn panel.
            statusBar1.Controls.Add(progressBar1);

            var aktionValues = Enum.GetValues(typeof(Aktion));

            for (int i = 0; i < checkedListBox.Items.Count; i++)
            {
                Aktion aktion = (Aktion)aktionValues.GetValue(i);
                bool check = (aktion & aktionen) == aktion;
                checkedListBox.SetItemChecked(i, check);
            }
        }

        /// <summary>
        /// Auto-start runs either when the global OnlyKonvert parameter is set or when the caller
        /// asked for it.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            if (GBForm.GEObüroParameter.OnlyKonvert || autoStart)
            {
                this.Start.PerformClick();
            }
        }

        /// <summary>
        /// Disabling Start first keeps a second click from running the jobs again while doPflege
        /// pumps messages through Application.DoEvents.
        /// </summary>
        private void Start_Click(object sender, System.EventArgs e)
        {
            Start.Enabled = false;
            doPflege();

            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBDatenpflege));
            this.labelInfo = new GBLabel();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.ProgressBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.Start = new Core.Forms.Controls.GBButton();
            this.checkedListBox = new System.Windows.Forms.CheckedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBarPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            // 
            // statusBar1
            // 
            resources.ApplyResources(this.statusBar1, "statusBar1");
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.ProgressBarPanel});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.DrawItem += new System.Windows.Forms.StatusBarDrawItemEventHandler(this.statusBar_DrawItem);
            // 
            // ProgressBarPanel
            // 
            resources.ApplyResources(this.ProgressBarPanel, "ProgressBarPanel");
            this.ProgressBarPanel.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Step = 1;
            // 
            // Start
            // 
            resources.ApplyResources(this.Start, "Start");
            this.Start.Name = "Start";
            this.Start.UseVisualStyleBackColor = false;
            this.Start.Click += new System.EventHandler(this.Start_Click);
            // 
            // checkedListBox
            // 
            resources.ApplyResources(this.checkedListBox, "checkedListBox");
            this.checkedListBox.CheckOnClick = true;
            this.checkedListBox.Items.AddRange(new object[] {
            resources.GetString("checkedListBox.Items"),
            resources.GetString("checkedListBox.Items1"),
            resources.GetString("checkedListBox.Items2"),
            resources.GetString("checkedListBox.Items3"),
            resources.GetString("checkedListBox.Items4"),
            resources.GetString("checkedListBox.Items5"),
            resources.GetString("checkedListBox.Items6"),
            resources.GetString("checkedListBox.Items7")});
            this.checkedListBox.Name = "checkedListBox";
            // 
            // GBDatenpflege
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.checkedListBox);
            this.Controls.Add(this.Start);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.labelInfo);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("GBDatenpflege.IconOptions.Icon")));
            this.Name = "GBDatenpflege";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ProgressBarPanel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Checking IBAN migration (item 6) forces document removal (item 7) to run as well, right
        /// after it.
        /// </summary>
        private void doPflege()
        {
            GEObüroMain.GBEinstellungen.Vorlagenpfad = GEObüroMain.GBEinstellungen.Vorlagenpfad;

            if (checkedListBox.GetItemChecked(6))
            {
                checkedListBox.SetItemChecked(7, true);
            }

            if (checkedListBox.CheckedIndices.Count > 0)
            {
                // Each job runs with its item selected and the wait cursor on; afterwards the item
                // is unchecked, the progress bar hidden, the info label cleared and pending
                // messages processed so the list repaints between jobs.
                foreach (int i in checkedListBox.CheckedIndices)
                {
                    checkedListBox.SetSelected(i, true);
                    Cursor.Current = Cursors.WaitCursor;

                    switch (i)
                    {
                        case 0:
                            ConvertAdressen();
                            break;

                        case 1:
                            RefreshAdressWortIndex();
                            break;

                        case 2:
                            RefreshPhoneNumbers();
                            break;

                        case 3:
                            CheckCircles();
                            break;

                        case 4:
                            DBReindex();
                            break;

                        case 5:
                            DBShrink();
                            break;

                        case 6:
                            new MigrateKontonummerToIban(VELVORA.GEObüro.Data.OleDb.GBDB.Instance, new KontonummerConverter()).Process();
                            break;

                        case 7:
                            RemoveDocuments();
                            break;
                    }

                    checkedListBox.SetSelected(i, false);
                    checkedListBox.SetItemChecked(i, false);
                    HandleStatusBar(false, 0);
                    labelInfo.Text = string.Empty;
                    Application.DoEvents();
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Resets the bar to the range 0..count and shows or hides it; HandleStatusBar(false, 0) is
        /// the reset used after each job.
        /// </summary>
        private void HandleStatusBar(bool start, int count)
        {
            progressBar1.Minimum = 0;
            progressBar1.Maximum = count;
            progressBar1.Visible = start;
        }

        /// <summary>
        /// The progress panel is owner-drawn; each redraw moves the progress bar onto the panel's
        /// current bounds.
        /// </summary>
        private void statusBar_DrawItem(object sender, StatusBarDrawItemEventArgs sbdevent)
        {
            if (sbdevent.Panel == ProgressBarPanel)
            {
                progressBar1.Bounds = sbdevent.Bounds;
            }
        }

        /// <summary>
        /// Rebuilds the whole word index: drops its index, deletes all rows, writes the word list
        /// for every address, then creates the index again. tempString always holds the statement
        /// or address being processed, so the error box shows where it failed.
        /// </summary>
        private void RefreshAdressWortIndex()
        {
            string tempString = string.Empty;

            try
            {
                var command = GBDB.Instance.CreateCommand(tempString = @"drop index GBAdresseWortIndex.Wort_Index#Adresse");
                command.CommandTimeout = 0;
                // Errors while dropping are ignored so the rebuild also proceeds when the index
                // does not exist.
                try
                {
                    command.ExecuteNonQuery();
                }
                catch
                {
                }
                command.CommandText = tempString = "delete GBAdresseWortIndex";
                command.ExecuteNonQuery();

                DataTable dt = new DataTable();

                tempString = GetAdressTableForWortIndex();
                using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(tempString))
                {
                    // A CommandTimeout of 0 means no time limit, which the full address scan may
                    // need.
                    adapter.SelectCommand.CommandTimeout = 0;
                    adapter.Fill(dt);
                }

                HandleStatusBar(true, dt.Rows.Count);
                Refresh();
                progressBar1.Value = 0;
                foreach (DataRow row in dt.Rows)
                {
                    // Only updates the text for the error message; the row itself is passed on
                    // below.
                    tempString = $"Adresse ID={row["ID"]?.ToString()}";
                    progressBar1.PerformStep();
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    adressDataManager.SetAdressWortListe(row, true);
                }

                command.CommandText = tempString = "create index Wort_Index#Adresse on GBAdresseWortIndex(#Adresse)";
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + tempString, VELVORA.GEObüro.ML.ml.ml_string(2210, "Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Column list read for each address when building its word list, shared by the full
        /// rebuild and AddNewAdressToWortIndex.
        /// </summary>
        private static string GetAdressTableForWortIndex()
        {
            return @"
SELECT [ID]
      ,[Kurzname]
      ,[Anrede]
      ,[Name1]
      ,[Name2]
      ,[Name3]
      ,[Name4]
      ,[Name5]
      ,[Strasse]
      ,[PLZ]
      ,[Ort]
      ,[Kundennummer]
      ,[Briefanrede]
      ,[GebDatum]
      ,[GebName]
      ,[GebOrt]
      ,[#Konto]
      ,[Bemerkung]
      ,[Postfach]
      ,[PostfachPLZ]
      ,[PostfachOrt]
      ,[Archiviert]
      ,[Kreditrahmen]
      ,[#Adresse#übergeordnet]
      ,[dauernd]
      ,[#Funktion]
      ,[Datum_archiviert]
      ,[#Benutzer_#angelegt]
      ,[Datum_angelegt]
      ,[#Benutzer_#geändert]
      ,[Datum_geändert]
      ,[#BLZ]
      ,[Kontonr]
      ,[#PAnrede]
      ,[#Titel]
      ,[Vorname]
      ,[Nachname]
      ,[#PAnrede#PAnrede2]
      ,[#Titel#Titel2]
      ,[Vorname2]
      ,[Nachname2]
      ,[Firma]
      ,[Abteilung]
      ,[Hausnr]
      ,[#Land]
      ,[#Bundesland]
      ,[AnredeAlt]
      ,[#Konto#Kreditor]
FROM GBAdresse";
        }

        /// <summary>
        /// Writes word lists for the rows returned by GetMissingAdressInWortindexDataTable with a
        /// local manager; errors are reported to the user instead of thrown.
        /// </summary>
        public static void AddNewAdressToWortIndex()
        {
            try
            {
                var adressDataManager = new AdressDataManager();

                var dt = GetMissingAdressInWortindexDataTable();
                foreach (DataRow row in dt.Rows)
                {
                    adressDataManager.SetAdressWortListe(row, true);
                }
            }
            catch (Exception ex)
            {
                CoreFactory.CreateUserCommunicator(null).Error("Fehler", ex);
            }
        }

        private static DataTable GetMissingAdressInWortindexDataTable()
        {
            var sql = GetAdressTableForWortIndex();

            DataTable dt = new DataTable();
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.SelectCommand.CommandTimeout = 0;
                adapter.Fill(dt);
            }

            return dt;
        }

        /// <summary>
        /// Recomputes the formatted number in _Wert for every non-empty communication entry of type
        /// 2 or lower and writes back only rows whose stored value differs.
        /// </summary>
        private void RefreshPhoneNumbers()
        {
            var ds = new DataSet();
            string sql = "select ID, Wert,_Wert from GBAdresseKommunikation where typ<=" + 2 + " and wert is not null and wert != ''";
            using (var adapter = GBDB.Instance.CreateDataAdapter(sql))
            {
                adapter.Fill(ds);
            }
            HandleStatusBar(true, ds.Tables[0].Rows.Count);
            Refresh();
            progressBar1.Value = 0;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                progressBar1.PerformStep();
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                var _wert = adressDataManager.GetFormatedNumber(dr["Wert"].ToString());
                if (!dr["_Wert"].Equals(_wert))
                {
                    // OleDb parameters are positional, so the order of the Add calls must match
                    // the two question marks; a null formatted number is stored as an empty
                    // string.
                    var command = GBDB.Instance.CreateCommand("update GBAdresseKommunikation set _wert=? where id=?");
                    command.Parameters.AddWithValue("@wert", _wert ?? string.Empty);
                    command.Parameters.AddWithValue("@id", dr["ID"]);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Runs the cycle check on six self-referencing parent columns; only Auftragsarten uses
        /// single-level mode.
        /// </summary>
        private void CheckCircles()
        {
            progressBar1.Maximum = 5;
            DoCheckCircles("Aufträge", "select ID, #Auftrag#Hauptauftrag from GBAuftrag where #Auftrag#Hauptauftrag is not null order by ID", false);
            DoCheckCircles("Adressen", "select ID, #Adresse#übergeordnet from GBAdresse where #Adresse#übergeordnet is not null order by ID", false);
            DoCheckCircles("Vorgänge", "select ID, #Vorgang#übergeordnet from GBVorgang where #Vorgang#übergeordnet is not null order by ID", false);
            DoCheckCircles("Vorgangsarten", "select ID, #Vorgangsart#Folgevorgang from GBVorgangsart where #Vorgangsart#Folgevorgang is not null order by ID", false);
            DoCheckCircles("Auftragsarten", "select ID, #Auftragsart#Auftragsnummernzähler from GBAuftragsart where #Auftragsart#Auftragsnummernzähler is not null order by ID", true);
            DoCheckCircles("Lagerorte", "select ID, #Lagerort#übergeordnet from GBLagerort where #Lagerort#übergeordnet is not null order by ID", false);
        }

        /// <summary>
        /// The query must return the ID first and the parent reference second; the command builder
        /// generates the UPDATE from it, and the primary key enables Rows.Contains and Find. For
        /// each row the walk follows parent references inside the table and clears the reference of
        /// the first row reached again, which breaks the cycle. The walk stops at a parent that is
        /// not in the result, including one already cleared.
        /// </summary>
        private void DoCheckCircles(string info, string sql, bool onlyOneLevel)
        {
            progressBar1.PerformStep();
            this.labelInfo.Text = info;
            Application.DoEvents();
            Cursor.Current = Cursors.WaitCursor;

            DataTable dt = new DataTable();
            using (var adapter = GBDB.Instance.CreateDataAdapter(sql, d => new OleDbCommandBuilder(d)))
            {
                adapter.Fill(dt);

                dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };

                int korrekturen = 0;
                foreach (DataRow dr in dt.Rows)
                {
                    ArrayList chain = new ArrayList();
                    chain.Add(dr);
                    object next = dr[1];
                    while (dt.Rows.Contains(next))
                    {
                        DataRow nextRow = dt.Rows.Find(next);
                        // Example: rows 1→2, 2→3, 3→1. From row 1 the chain grows to 1, 2, 3, then
                        // reaches row 1 again, so row 1's parent becomes DBNull and korrekturen is
                        // 1. From row 2 the walk reaches row 1, whose parent is now DBNull, and
                        // stops. In single-level mode the first referenced row that itself has a
                        // parent is cleared, so no chain longer than one step remains; a
                        // self-reference 5→5 is cleared in both modes.
                        if (onlyOneLevel || chain.Contains(nextRow))
                        {
                            nextRow[1] = DBNull.Value;
                            korrekturen++;
                            break;
                        }
                        next = nextRow[1];
                        chain.Add(nextRow);
                    }
                }

                // Only changed rows exist when corrections were made, so the database write and
                // the message happen only then.
                if (korrekturen > 0)
                {
                    adapter.Update(dt);
                    MessageBox.Show(this, string.Format(VELVORA.GEObüro.ML.ml.ml_string(2279, "{0} Korrekturen durchgeführt !"), korrekturen),
                        string.Format(VELVORA.GEObüro.ML.ml.ml_string(2280, "Kreisbezüge der {0}"), info), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Rebuilds the indexes of every base table listed by sp_tables whose name, with
        /// underscores removed, starts with GB, except GBDokumentInfo (case-insensitive). A failure
        /// on one table is reported and the loop moves on.
        /// </summary>
        private void DBReindex()
        {
            // alle Namen der Tabellen feststellen
            DataTable dtTables = new DataTable();
            using (OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter("exec sp_tables"))
                adapter.Fill(dtTables);
            DataRow[] drTables = dtTables.Select("TABLE_TYPE='TABLE'");

            // dann Reindex der konkreten Talble
            HandleStatusBar(true, drTables.Length);
            foreach (DataRow drTable in drTables)
            {
                this.labelInfo.Text = drTable["TABLE_NAME"].ToString();
                progressBar1.PerformStep();
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;

                string tabName = drTable["TABLE_NAME"].ToString().Replace("_", "");
                if (tabName.StartsWith("GB") && string.Compare(tabName, "GBDokumentInfo", true) != 0)
                {
                    try
                    {
                        // Single quotes in the table name are doubled because it is placed inside
                        // a string literal.
                        var command = GBDB.Instance.CreateCommand(string.Format("DBCC DBREINDEX ('{0}')", drTable["TABLE_NAME"].ToString().Replace("'", "''")));
                        command.CommandTimeout = 0;
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        CoreFactory.CreateUserCommunicator(this).Error("Reindexierung", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Progress range 2 with one step shows the bar half full while the single long-running
        /// shrink command runs.
        /// </summary>
        private void DBShrink()
        {
            HandleStatusBar(true, 2);
            progressBar1.PerformStep();

            string dbName = GBDB.Instance.CreateCommand("select db_name()").ExecuteScalar().ToString();
            if (dbName.Length > 0)
            {
                // The database name is bracket-quoted with any "]" doubled; the 10 is the target
                // percentage of free space that SHRINKDATABASE leaves.
                var command = GBDB.Instance.CreateCommand("DBCC SHRINKDATABASE ([" + dbName.Replace("]", "]]") + "], 10)");
                command.CommandTimeout = 0;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// One batch removes documents that no GBVorgang and no GBDruckliste row references, along
        /// with their GBDokumentInfo and GBDokumentMonitor rows. The statements run in order: first
        /// the original-info reference on such documents is cleared, then monitor rows, then info
        /// rows, then the documents, so no remaining row still points at one deleted earlier.
        /// </summary>
        private void RemoveDocuments()
        {
            HandleStatusBar(true, 2);
            progressBar1.PerformStep();

            var tempString = @"
UPDATE GBDokument
SET #DokumentInfo#Original = NULL
FROM GBDokument
LEFT JOIN GBVorgang ON GBVorgang.#Dokument=GBDokument.ID
LEFT JOIN GBDruckliste ON GBDruckliste.#Dokument=GBDokument.ID
WHERE GBDruckliste.#Dokument is NULL AND GBVorgang.#Dokument IS NULL;

DELETE GBDokumentMonitor from GBDokumentMonitor
LEFT JOIN GBDokumentInfo on GBDokumentInfo.ID = GBDokumentMonitor.#DokumentInfo
LEFT JOIN GBDokument on GBDokument.ID=GBDokumentInfo.#Dokument
LEFT JOIN GBVorgang ON GBVorgang.#Dokument=GBDokument.ID
LEFT JOIN GBDruckliste ON GBDruckliste.#Dokument=GBDokument.ID
WHERE GBDruckliste.#Dokument is NULL AND GBVorgang.#Dokument IS NULL;

Delete GBDokumentInfo from GBDokumentInfo
LEFT JOIN GBDokument on GBDokument.ID=GBDokumentInfo.#Dokument
LEFT JOIN GBVorgang ON GBVorgang.#Dokument=GBDokument.ID
LEFT JOIN GBDruckliste ON GBDruckliste.#Dokument=GBDokument.ID
WHERE GBDruckliste.#Dokument is NULL AND GBVorgang.#Dokument IS NULL;

DELETE GBDokument
FROM GBDokument
LEFT JOIN GBVorgang ON GBVorgang.#Dokument=GBDokument.ID
LEFT JOIN GBDruckliste ON GBDruckliste.#Dokument=GBDokument.ID
WHERE GBDruckliste.#Dokument is NULL AND GBVorgang.#Dokument IS NULL;
";
            using (var command = GBDB.Instance.CreateCommand(tempString))
            {
                command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Sets a progress range of 10 and hands the bar to AdressenKonvertierung, which advances
        /// it itself.
        /// </summary>
        public void ConvertAdressen()
        {
            HandleStatusBar(true, 10);
            Application.DoEvents();

            new AdressenKonvertierung(progressBar1).Convert();
        }

        #endregion Methods

        /// <summary>
        /// Flag values for the caller's preset mask; their sorted order must match the order of the
        /// list items, because the constructor maps items to flags by position.
        /// </summary>
        public enum Aktion
        {
            Adresskonvertierung = 1,
            AdressWortIndex = 2,
            PhoneNumbers = 4,
            CheckCircles = 8,
            ReIndex = 16,
            Shrink = 32,
            IbanMigration = 64,
            DeleteDocuments = 128
        }
    }
}
