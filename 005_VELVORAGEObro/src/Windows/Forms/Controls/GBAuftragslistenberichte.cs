/*
 * Lets the user pick an .ini template from the Auftragslistenberichte folder and run an
 * AuftragslistenBerichte report for it with a progress bar and a stop button. CreateBericht stops
 * any running report, subscribes to its progress and end events, and starts it. The end handler
 * opens an Excel macro workbook when the data file exists. The context menu opens a template and
 * its workbook, opens the folder, or creates a new template as an empty .ini file plus a new .xls
 * workbook.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.Kommandos;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using MultiLang;
using NLog;
using Exception = System.Exception;
using XlFileFormat = Microsoft.Office.Interop.Excel.XlFileFormat;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAuftragslistenberichte : ProgressBarControl
    {
        private ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem menuItemBearbeiten;
        private System.Windows.Forms.MenuItem menuItemVerzeichnis;
        private System.Windows.Forms.MenuItem menuItemNeu;
        GBComboBoxVorlage fileListComboBox;
        private GBLabel label1;
        private GBButton buttonStop;
        private GBCheckBox checkBoxAbschnitte;
        /// <summary>
        /// The report currently running, or null; it is set to null when its end event arrives.
        /// </summary>
        private AuftragslistenBerichte bericht;

        /// <summary>
        /// Templates are stored below the first entry of the semicolon-separated template path
        /// setting.
        /// </summary>
        private string auftragslistenBerichtePfad = GEObüroMain.GBEinstellungen.Vorlagenpfad.Split(';')[0] + @"Auftragslistenberichte\";

        public GBAuftragslistenberichte()
        {
            InitializeComponent();

            this.Name = "Auftragslistenberichte";
            this.fileListComboBox.Pfad = "Auftragslistenberichte";
            buttonStop.Image = StatistikAufträge.Icons16.Error_16x16;
            this.buttonStop.Click += buttonStop_Click;
        }

        #region InitializeForFirstUsage

        public override void InitializeForFirstUsage()
        {
            // Preselects the first template, if any, so that printing works without a manual
            // choice.
            if (this.fileListComboBox.Items.Count > 0)
                this.fileListComboBox.SelectedIndex = 0;
            base.InitializeForFirstUsage();
        }

        #endregion

        #region DoPrint

        /// <summary>
        /// Printing and preview both just start the report; the preview flag is ignored.
        /// </summary>
        protected override void DoPrint(bool voransicht)
        {
            CreateBericht();
        }


        #endregion

        #region CreateBericht

        protected void CreateBericht()
        {
            if (fileListComboBox.SelectedItem == null)
            {
                ErrorMessage(ml.ml_string(85, "Es wurde kein Bericht ausgewählt."));
                return;
            }

            var dateiInfo = (FileListComboBox.DateiInformation)fileListComboBox.SelectedItem;
            // A running report is detached before it is stopped, so that its late events cannot
            // update the progress bar or clear the new report.
            if (bericht != null)
            {
                UnSubscribe();
                bericht.Stop();
                progressBar.Visible = false;
            }
            // The checkbox decides whether order sections are included in the report.
            bericht = new AuftragslistenBerichte(dateiInfo.Datei, GBDB.Instance)
            {
                WithAbschnitten = checkBoxAbschnitte.CheckState == CheckState.Checked
            };
            ShowStopButton();
            Subscribe();
            bericht.Start();
        }
        #endregion

        private void ShowStopButton()
        {
            buttonStop.Visible = true;
        }

        /// <summary>
        /// Unsubscribing first prevents handlers from being attached twice; removing a handler that
        /// is not attached does nothing.
        /// </summary>
        void Subscribe()
        {
            UnSubscribe();
            bericht.CreateEnded += bericht_Ende;
            bericht.Progress += bericht_Progress;
        }

        void UnSubscribe()
        {
            bericht.CreateEnded -= bericht_Ende;
            bericht.Progress -= bericht_Progress;
        }

        /// <summary>
        /// The first progress event only sizes and shows the bar from MaxProgress. Each later event
        /// advances it by one.
        /// </summary>
        private void bericht_Progress(object sender, EventArgs e)
        {
            if (!progressBar.Visible)
            {
                progressBar.Maximum = bericht.MaxProgress;
                progressBar.Value = 0;
                progressBar.Step = 1;
                progressBar.Visible = true;
            }
            else
            {
                progressBar.PerformStep();
            }
            LogWriter.Trace(Logger, this, () => $"value={progressBar.Value}, Maximum={progressBar.Maximum}");
        }

        /// <summary>
        /// Runs when the report finishes. The macro workbook opens only if the report left
        /// daten.txt in the temp directory.
        /// </summary>
        private void bericht_Ende(object sender, EventArgs e)
        {
            HideStopButton();
            progressBar.Visible = false;
            // hier das XLS-Makro starten.
            if( System.IO.File.Exists(GEObüroMain.TempVerzeichnis + "daten.txt") )
                Process.Start(GEObüroMain.GBEinstellungen.Basispfad + "GBmakros.xls");

            UnSubscribe();
            bericht = null;
        }

        private void HideStopButton()
        {
            buttonStop.Visible = false;
        }

        #region Context-Menu

        /// <summary>
        /// Opens the template .ini and the .xls workbook of the same name with their associated
        /// programs; the menu item is only visible while a template is selected.
        /// </summary>
        private void menuItemBearbeiten_Click(object sender, System.EventArgs e)
        {
            FileListComboBox.DateiInformation dateiInfo = (FileListComboBox.DateiInformation)fileListComboBox.SelectedItem;
            System.Diagnostics.Process.Start(dateiInfo.Datei);
            System.Diagnostics.Process.Start(System.IO.Path.ChangeExtension(dateiInfo.Datei, "xls"));
        }

        private void menuItemVerzeichnis_Click(object sender, System.EventArgs e)
        {
            Process.Start(this.auftragslistenBerichtePfad);
        }

        /// <summary>
        /// Asks for a name and, on OK, creates the .ini and .xls pair, then refreshes the template
        /// list so that the new entry appears.
        /// </summary>
        private void menuItemNeu_Click(object sender, System.EventArgs e)
        {
            using (TextBoxForm form = new TextBoxForm())
            {
                string fileName = GetFileName();

                ShowDialog(form, fileName);
                
                if (form.DialogResult == DialogResult.OK)
                {
                    fileName = form.TextBox.Text;
                    CreateIniFile(fileName);
                    SaveXls(fileName);
                    
                    fileListComboBox.Requery();
                }
            }
        }


        /// <summary>
        /// Shows the dialog again until it is cancelled or confirmed with a non-empty name.
        /// </summary>
        void ShowDialog(TextBoxForm form, string fileName)
        {
            form.TextBox.Text = fileName;
            do
                form.ShowDialog(GEObüroMain.gbform);
            while (form.DialogResult != DialogResult.Cancel && (form.DialogResult != DialogResult.OK || form.TextBox.Text.Length == 0));
        }

        /// <summary>
        /// Text typed into the combobox that matches no entry becomes the suggested name; otherwise
        /// the suggestion is "Neue Vorlage".
        /// </summary>
        string GetFileName()
        {
            string fileName = ml.ml_string(90, "Neue Vorlage");
            if (fileListComboBox.SelectedIndex == -1)
                fileName = fileListComboBox.Text.ToString();
            return fileName;
        }

        /// <summary>
        /// Leaves an existing .ini untouched. The stream from File.Create is disposed so that the
        /// file is not kept open.
        /// </summary>
        void CreateIniFile(string fileName)
        {
            string newFileName = auftragslistenBerichtePfad + fileName + ".ini";
            if (!System.IO.File.Exists(newFileName))
                System.IO.File.Create(newFileName).Dispose();
        }
        /// <summary>
        /// Starts a visible Excel instance, saves a new workbook as .xls in shared mode, then
        /// releases the COM references and forces a collection.
        /// </summary>
        void SaveXls(string fileName)
        {
            Microsoft.Office.Interop.Excel.ApplicationClass xlapp = new ApplicationClass { Visible = true };
            Workbook xlBook = xlapp.Workbooks.Add(Type.Missing);
            string newFileName = auftragslistenBerichtePfad + fileName + ".xls";

            xlBook.SaveAs(newFileName,
                          XlFileFormat.xlWorkbookNormal, null, null, false, false,
                          XlSaveAsAccessMode.xlShared, false, false, null,
                          null, null);
            Marshal.ReleaseComObject(xlBook);
            Marshal.ReleaseComObject(xlapp);
            System.GC.Collect();
        }
        #endregion


        private void contextMenu1_Popup(object sender, System.EventArgs e)
        {
            this.menuItemBearbeiten.Visible = fileListComboBox.SelectedIndex != -1;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            StopBericht();
        }

        /// <summary>
        /// Has the same effect as the stop button.
        /// </summary>
        private void barButtonItemStop_ItemClick( object sender, DevExpress.XtraBars.ItemClickEventArgs e )
        {
            StopBericht();
        }

        /// <summary>
        /// Does nothing when no report is running.
        /// </summary>
        private void StopBericht()
        {
            bericht?.Stop();
        }


        #region Componet Designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAuftragslistenberichte));
            this.fileListComboBox = new GBComboBoxVorlage();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuItemBearbeiten = new System.Windows.Forms.MenuItem();
            this.menuItemVerzeichnis = new System.Windows.Forms.MenuItem();
            this.menuItemNeu = new System.Windows.Forms.MenuItem();
            this.label1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.buttonStop = new VELVORA.Core.Forms.Controls.GBButton();
            this.checkBoxAbschnitte = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            // 
            // fileListComboBox
            // 
            this.fileListComboBox.AllowNewValue = false;
            resources.ApplyResources(this.fileListComboBox, "fileListComboBox");
            this.fileListComboBox.ContextMenu = this.contextMenu1;
            this.fileListComboBox.MitEndung = false;
            this.fileListComboBox.MitPfad = false;
            this.fileListComboBox.Name = "fileListComboBox";
            this.fileListComboBox.Suchmuster = "*.ini";
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemBearbeiten,
            this.menuItemVerzeichnis,
            this.menuItemNeu});
            this.contextMenu1.Popup += new System.EventHandler(this.contextMenu1_Popup);
            // 
            // menuItemBearbeiten
            // 
            this.menuItemBearbeiten.Index = 0;
            resources.ApplyResources(this.menuItemBearbeiten, "menuItemBearbeiten");
            this.menuItemBearbeiten.Click += new System.EventHandler(this.menuItemBearbeiten_Click);
            // 
            // menuItemVerzeichnis
            // 
            this.menuItemVerzeichnis.Index = 1;
            resources.ApplyResources(this.menuItemVerzeichnis, "menuItemVerzeichnis");
            this.menuItemVerzeichnis.Click += new System.EventHandler(this.menuItemVerzeichnis_Click);
            // 
            // menuItemNeu
            // 
            this.menuItemNeu.Index = 2;
            resources.ApplyResources(this.menuItemNeu, "menuItemNeu");
            this.menuItemNeu.Click += new System.EventHandler(this.menuItemNeu_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonStop
            // 
            resources.ApplyResources(this.buttonStop, "buttonStop");
            this.buttonStop.Name = "buttonStop";
            // 
            // checkBoxAbschnitte
            // 
            resources.ApplyResources(this.checkBoxAbschnitte, "checkBoxAbschnitte");
            this.checkBoxAbschnitte.Checked = false;
            this.checkBoxAbschnitte.Name = "checkBoxAbschnitte";
            // 
            // GBAuftragslistenberichte
            // 
            this.Controls.Add(this.checkBoxAbschnitte);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.fileListComboBox);
            this.Controls.Add(this.label1);
            this.Name = "GBAuftragslistenberichte";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.fileListComboBox, 0);
            this.Controls.SetChildIndex(this.buttonStop, 0);
            this.Controls.SetChildIndex(this.checkBoxAbschnitte, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
        #endregion

        private static NLog.Logger Logger
            = NLog.LogManager.GetCurrentClassLogger();
    }
}
