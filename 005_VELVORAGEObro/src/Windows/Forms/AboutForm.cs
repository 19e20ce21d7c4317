/*
 * Extends the shared about dialog with two grids: one lists the available cost-order modules with
 * name and version, the other lists bundled libraries with version and license, and its name and
 * license cells open a web page or a license text file. The constructor builds the layout and
 * wires a guard that lets only one instance stay shown. Load fills both grids and can then trigger
 * the license button once. The static ShowLizenz and CreateLizenzController members work without a
 * form instance: they build a LizenzInfoController over GBDB.LizenzManager and choose between
 * download, file import and the license info display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashForm;
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Services;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class AboutForm : VELVORA.Core.Forms.AboutForm
    {
        /// <summary>
        /// Supplies VersionShort for GetProduktInfo; it is assigned last in the constructor, after
        /// layout and event wiring.
        /// </summary>
        private readonly IGEObüroParameter parameter;

        private VELVORA.Core.Forms.Controls.GBButton gbButtonLizenzinfo;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private VELVORA.Core.Forms.GBPanel panel1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraGrid.GridControl gridControl2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEditName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLizenz;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEditLizenz;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVersion;
        private DevExpress.XtraEditors.HyperlinkLabelControl hyperlinkLabelControl1;
        private System.ComponentModel.IContainer components;

        public AboutForm(IGEObüroParameter parameter)
        {
            InitializeComponent();

            // Controller creation and event hooks run only outside the designer.
            if (!System.Windows.Forms.Designer.DesignMode)
            {
                CreateLizenzController(CoreFactory.CreateUserCommunicator(this));

                // isFormShown is static and shared by all instances, so a second AboutForm that is
                // shown while the flag is set closes itself at once; the first Shown sets the flag
                // and FormClosed clears it.
                Shown += (_, __) =>
                {
                    if (isFormShown)
                    {
                        Close();
                    }
                    else
                    {
                        isFormShown = true;
                    }
                };

                FormClosed += (_, __) =>
                {
                    isFormShown = false;
                };

                // Process.Start hands the clicked link text to the shell, which opens it with the
                // default handler.
                hyperlinkLabelControl1.HyperlinkClick += (_, ee) =>
                {
                    Process.Start(ee.Link);
                };
            }

            this.parameter = parameter;
        }

        /// <summary>
        /// The revision argument is ignored; the product text is only the short version from the
        /// parameter object.
        /// </summary>
        protected override string GetProduktInfo(string revision)
        {
            return parameter.VersionShort;
        }

        /// <summary>
        /// Column names are localized strings, and FillDatatable adds rows by position (name, then
        /// version); InitKoModuleGrid finds the second column by the literal "Version", so that
        /// lookup relies on this caption.
        /// </summary>
        private DataTable CreateDataTable()
        {
            return new DataTable
            {
                Columns =
                 {
                    { ml.ml_string(5766, "Kostenordnung"), typeof(string) },
                    { ml.ml_string(1368, "Version"), typeof(string) }
                }
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Texts, sizes and fonts come from the form's resources; gridView1 is read-only and fixed,
        /// and gridView2 columns bind by FieldName to the Komponente properties Name, Version and
        /// Lizenz, whose cells use single-click hyperlink editors.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            panel1 = new VELVORA.Core.Forms.GBPanel();
            hyperlinkLabelControl1 = new DevExpress.XtraEditors.HyperlinkLabelControl();
            gbButtonLizenzinfo = new VELVORA.Core.Forms.Controls.GBButton();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            gridControl2 = new DevExpress.XtraGrid.GridControl();
            gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemHyperLinkEditName = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            gridColumnVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnLizenz = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemHyperLinkEditLizenz = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panel1).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridControl2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemHyperLinkEditName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemHyperLinkEditLizenz).BeginInit();
            SuspendLayout();
            // 
            // Programm
            // 
            Programm.Appearance.Font = (System.Drawing.Font)resources.GetObject("Programm.Appearance.Font");
            Programm.Appearance.Options.UseFont = true;
            resources.ApplyResources(Programm, "Programm");
            // 
            // button1
            // 
            resources.ApplyResources(button1, "button1");
            // 
            // gbButtonLizenzinfo
            // 
            resources.ApplyResources(gbButtonLizenzinfo, "gbButtonLizenzinfo");
            gbButtonLizenzinfo.Name = "gbButtonLizenzinfo";
            gbButtonLizenzinfo.UseVisualStyleBackColor = false;
            gbButtonLizenzinfo.Click += gbButtonLizenzinfo_Click;
            // 
            // gridControl1
            // 
            resources.ApplyResources(gridControl1, "gridControl1");
            gridLevelNode2.RelationName = "Level1";
            gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] { gridLevelNode2 });
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsBehavior.ReadOnly = true;
            gridView1.OptionsCustomization.AllowColumnMoving = false;
            gridView1.OptionsCustomization.AllowColumnResizing = false;
            gridView1.OptionsCustomization.AllowGroup = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // panel1
            // 
            panel1.Controls.Add(hyperlinkLabelControl1);
            panel1.Controls.Add(gbButtonLizenzinfo);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // hyperlinkLabelControl1
            // 
            resources.ApplyResources(hyperlinkLabelControl1, "hyperlinkLabelControl1");
            hyperlinkLabelControl1.Name = "hyperlinkLabelControl1";
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(gridControl1);
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Name = "groupControl1";
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(gridControl2);
            resources.ApplyResources(groupControl2, "groupControl2");
            groupControl2.Name = "groupControl2";
            // 
            // gridControl2
            // 
            resources.ApplyResources(gridControl2, "gridControl2");
            gridControl2.MainView = gridView2;
            gridControl2.Name = "gridControl2";
            gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemHyperLinkEditName, repositoryItemHyperLinkEditLizenz });
            gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView2 });
            // 
            // gridView2
            // 
            gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnName, gridColumnVersion, gridColumnLizenz });
            gridView2.GridControl = gridControl2;
            gridView2.Name = "gridView2";
            gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnName
            // 
            resources.ApplyResources(gridColumnName, "gridColumnName");
            gridColumnName.ColumnEdit = repositoryItemHyperLinkEditName;
            gridColumnName.FieldName = "Name";
            gridColumnName.Name = "gridColumnName";
            // 
            // repositoryItemHyperLinkEditName
            // 
            resources.ApplyResources(repositoryItemHyperLinkEditName, "repositoryItemHyperLinkEditName");
            repositoryItemHyperLinkEditName.Name = "repositoryItemHyperLinkEditName";
            repositoryItemHyperLinkEditName.SingleClick = true;
            repositoryItemHyperLinkEditName.OpenLink += repositoryItemHyperLinkEditName_OpenLink;
            // 
            // gridColumnVersion
            // 
            resources.ApplyResources(gridColumnVersion, "gridColumnVersion");
            gridColumnVersion.FieldName = "Version";
            gridColumnVersion.Name = "gridColumnVersion";
            // 
            // gridColumnLizenz
            // 
            resources.ApplyResources(gridColumnLizenz, "gridColumnLizenz");
            gridColumnLizenz.ColumnEdit = repositoryItemHyperLinkEditLizenz;
            gridColumnLizenz.FieldName = "Lizenz";
            gridColumnLizenz.Name = "gridColumnLizenz";
            // 
            // repositoryItemHyperLinkEditLizenz
            // 
            resources.ApplyResources(repositoryItemHyperLinkEditLizenz, "repositoryItemHyperLinkEditLizenz");
            repositoryItemHyperLinkEditLizenz.Name = "repositoryItemHyperLinkEditLizenz";
            repositoryItemHyperLinkEditLizenz.SingleClick = true;
            repositoryItemHyperLinkEditLizenz.OpenLink += repositoryItemHyperLinkEditLizenz_OpenLink;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            Controls.Add(groupControl1);
            Controls.Add(groupControl2);
            Controls.Add(panel1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            Name = "AboutForm";
            Load += AboutForm_Load;
            Controls.SetChildIndex(panel1, 0);
            Controls.SetChildIndex(button1, 0);
            Controls.SetChildIndex(Programm, 0);
            Controls.SetChildIndex(groupControl2, 0);
            Controls.SetChildIndex(groupControl1, 0);
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panel1).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridControl2).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView2).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemHyperLinkEditName).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemHyperLinkEditLizenz).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// Opens the license flow for the main database connector, with this dialog as the parent
        /// to disable.
        /// </summary>
        private void gbButtonLizenzinfo_Click(object sender, System.EventArgs e)
        {
            ShowLizenz(GBDB.Instance, this);
        }

        /// <summary>
        /// The static isLizenzFormShown flag makes a nested or repeated call return at once while
        /// the info display runs. downloadLizenz takes priority; otherwise a missing license file
        /// leads to the import command, and only an existing file shows the info. Only that last
        /// path sets the guard and disables the parent.
        /// </summary>
        public static void ShowLizenz(IDbConnector connector, System.Windows.Forms.Form parentForm = null, bool downloadLizenz = false, bool allowUpdate = false)
        {
            if (isLizenzFormShown)
            {
                return;
            }

            var lizenzController = CreateLizenzController(CoreFactory.CreateUserCommunicator(parentForm), allowUpdate);

            if (downloadLizenz)
            {
                Command.Execute(lizenzController.LizenzDownloadCommand);
            }
            else
            {
                if (!GBDB.LizenzManager.ExistLizenzFile())
                {
                    Command.Execute(lizenzController.FileImportCommand);
                }
                else
                {
                    // The finally block re-enables the parent and clears the guard even when the
                    // command throws, so a failure leaves no frozen window and does not block
                    // later calls.
                    try
                    {
                        isLizenzFormShown = true;
                        ProtectFormFromUserClicks(parentForm);
                        Command.Execute(lizenzController.ShowLizenzInfo);
                    }
                    finally
                    {
                        AllowFormUserClicks(parentForm);
                        isLizenzFormShown = false;
                    }
                }
            }
        }

        /// <summary>
        /// With a null parent there is nothing to re-enable, matching ProtectFormFromUserClicks.
        /// </summary>
        private static void AllowFormUserClicks(System.Windows.Forms.Form parentForm)
        {
            if (parentForm != null)
            {
                parentForm.Enabled = true;
            }
        }

        /// <summary>
        /// Disabling the parent blocks clicks on it while the license info runs; a null parent is
        /// skipped.
        /// </summary>
        private static void ProtectFormFromUserClicks(System.Windows.Forms.Form parentForm)
        {
            if (parentForm != null)
            {
                parentForm.Enabled = false;
            }
        }

        /// <summary>
        /// The web proxy is built lazily, on first use only. The update delegate is evaluated on
        /// each query: it is true only when a license file exists and either allowUpdate is set or
        /// the user has the "LizenzAktualisieren" right. For example, allowUpdate true with no file
        /// gives false.
        /// </summary>
        public static LizenzInfoController CreateLizenzController(IUserCommunicator userCommunicator, bool allowUpdate = false)
        {
            return new LizenzInfoController(GBDB.LizenzManager, ((LizenzManager)GBDB.LizenzManager).Lizenz,
                userCommunicator, new Lazy<System.Net.WebProxy>(() => { return VELVORA.GEObüro.Net.WebProxy.CreateWebProxy(); }), new LizenzValidatorFactory(GBDB.LizenzManager).Create(), () => { return (allowUpdate || GEObüroMain.getZugriffsRecht("LizenzAktualisieren", true).Aufrufen.Erlaubt) && GBDB.LizenzManager.ExistLizenzFile(); },
                new LizenzService())
            {
                // The exit callback closes every remaining form before ending the process.
                OnApplicationExit = () =>
                {
                    var forms = GetOpenForms();
                    // The loop repeats only while a pass finds more forms than the previous pass
                    // closed. The first pass compares against 0, so any open form triggers it. For
                    // example, 3 forms are closed, then 1 remains: 1 > 3 is false and the loop
                    // stops. If closing opens new forms and 3 becomes 4, it runs again.
                    for (int lastOpenForms = 0; ExistOpenForms(forms, lastOpenForms); forms = GetOpenForms())
                    {
                        lastOpenForms = forms.Count;
                        foreach (var form in forms)
                        {
                            CloseForm(form);
                        }
                    }

                    // Application.Exit asks the message loops to end and DoEvents lets queued
                    // messages run; Environment.Exit(0) then ends the process whatever is still
                    // open.
                    System.Windows.Forms.Application.Exit();
                    System.Windows.Forms.Application.DoEvents();
                    System.Environment.Exit(0);
                    return;
                }
            };
        }

        private static bool ExistOpenForms(IList<System.Windows.Forms.Form> forms, int lastOpenForms) => forms.Count > lastOpenForms;

        /// <summary>
        /// Setting DialogResult to Cancel makes a modal caller see a cancel. Close is posted with
        /// BeginInvoke onto the form's thread, and DoEvents pumps messages so the close can run
        /// before the next GetOpenForms.
        /// </summary>
        private static void CloseForm(System.Windows.Forms.Form form)
        {
            form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            var formCloser = new Action(() =>
            {
                form.Close();
            });

            form.BeginInvoke(formCloser);
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Splash forms and the MDI container are left out. OrderBy puts false before true, so
        /// ordinary forms come first and MDI children last.
        /// </summary>
        private static IList<System.Windows.Forms.Form> GetOpenForms() =>
         System.Windows.Forms.Application.OpenForms
            .Cast<System.Windows.Forms.Form>()
            .Where(form => !(form is SplashFormBase) && !form.IsMdiContainer)
            .OrderBy(form => form.IsMdiChild).ToList();

        /// <summary>
        /// A one-shot request: AboutForm_Load clears it and clicks the license button, so the
        /// dialog appears once per setting.
        /// </summary>
        public static bool ShowLizenzDialog;
        private static bool isFormShown;
        private static bool isLizenzFormShown;

        /// <summary>
        /// Adds the licensee office name, the server details and the current database name below
        /// the base info text.
        /// </summary>
        protected override string GetInfo(string revision, FileVersionInfo versionInfo)
        {
            string s = new DatabaseInfo(GBDB.Instance).GetServerInfos();

            string result = base.GetInfo(revision, versionInfo);
            result += ("\r\nLizenznehmer: " + GBDB.LizenzManager.BueroName + "\r\n" + s + " \r\nDatenbank: " + GBDB.Connection.Database);

            return result;
        }

        /// <summary>
        /// The grids are filled before the license click, so they already hold data when the
        /// license flow disables this form.
        /// </summary>
        private void AboutForm_Load(object sender, System.EventArgs e)
        {
            InitKoModuleGrid();
            InitLibsGrid();

            if (ShowLizenzDialog)
            {
                ShowLizenzDialog = false;
                gbButtonLizenzinfo.PerformClick();
            }
        }

        /// <summary>
        /// Names and versions come from the loaded assemblies that contain each listed type. Sort
        /// uses Komponente.CompareTo, so the rows are alphabetical by name.
        /// </summary>
        private void InitLibsGrid()
        {
            var komponenten = new List<Komponente>();
            komponenten.Add(new Komponente(typeof(CefSharp.Cef), Komponente.Licence.CefSharp) { Url = "https://cefsharp.github.io/" });
            komponenten.Add(new Komponente(typeof(ZXing.BarcodeReader), Komponente.Licence.Apache2) { Url = "https://zxingnet.codeplex.com/" });
            komponenten.Add(new Komponente(typeof(Autofac.ContainerBuilder), Komponente.Licence.MITAutofac) { Url = "https://autofac.org/" });
            komponenten.Add(new Komponente(typeof(AutoMapper.Mapper), Komponente.Licence.MIT) { Url = "https://automapper.org/" });
            komponenten.Add(new Komponente(typeof(Z.EntityFramework.Plus.BatchUpdateManager), Komponente.Licence.MIT) { Url = "http://entityframework-plus.net" });
            komponenten.Add(new Komponente(typeof(System.Data.Entity.DbContext), Komponente.Licence.Apache2EF) { Url = "https://github.com/aspnet/EntityFramework6" });
            komponenten.Add(new Komponente(typeof(s2industries.ZUGFeRD.AdditionalReferencedDocument), Komponente.Licence.Apache2) { Url = "https://github.com/stephanstapel/ZUGFeRD-csharp" });
            komponenten.Add(new Komponente(typeof(Newtonsoft.Json.JsonConverter), Komponente.Licence.MainSoft) { Url = "https://www.newtonsoft.com/json" });
            komponenten.Add(new Komponente(typeof(GMap.NET.GMaps), Komponente.Licence.MainSoft) { Url = "https://github.com/judero01col/GMap.NET" });
            komponenten.Add(new Komponente(typeof(FileHelpers.ConverterBase), Komponente.Licence.MIT) { Url = "https://github.com/MarcosMeli/FileHelpers" });
            komponenten.Add(new Komponente(typeof(SqlKata.Query), Komponente.Licence.MIT) { Url = "https://github.com/sqlkata/querybuilder" });
            // This entry takes its name and version from arguments instead of assembly metadata.
            komponenten.Add(new Komponente(typeof(VELVORA.Trafo.Proj), "Proj", "4.7.0", Komponente.Licence.MIT) { Url = "https://proj.org/index.html" });
            komponenten.Add(new Komponente(typeof(ICSharpCode.SharpZipLib.Zip.ZipFile), Komponente.Licence.MIT) { Url = "https://github.com/icsharpcode/SharpZipLib" });
            komponenten.Add(new Komponente(typeof(MimeKit.MimeMessage), Komponente.Licence.MIT) { Url = "https://github.com/jstedfast/MimeKit" });
            komponenten.Sort();
            gridControl2.DataSource = komponenten;
        }

        private void InitKoModuleGrid()
        {
            var table = CreateDataTable();
            FillDatatable(table, GEObüroMain.gbform.KostenordnungsManager.AvailableKOs);
            gridControl1.DataSource = table;
            gridView1.Columns["Version"].Width = 10;
        }

        /// <summary>
        /// Each module file yields one row. The full list and the name table are passed to
        /// KostenordnungsFile, which derives the displayed name and version.
        /// </summary>
        private void FillDatatable(DataTable table, string[] KOs)
        {
            foreach (string file in KOs)
            {
                var ko = new KostenordnungsFile(file, KOs, GEObüroMain.gbform.KostenordnungsManager.KONamen);
                table.Rows.Add(new object[] { ko.GetKoName(), ko.GetKoVersion() });
            }
        }

        /// <summary>
        /// Row model for gridControl2; the grid binds to its public properties by name.
        /// </summary>
        private class Komponente : IComparable<Komponente>
        {
            public enum Licence
            {
                Apache2 = 0,
                MITAutofac = 1,
                Apache2EF = 2,
                MITCostura = 3,
                MIT = 4,
                MainSoft = 5,
                CefSharp = 6
            }

            public string Name { get; private set; }

            public string Url { get; set; }

            public string Lizenz { get; private set; }

            public string LizenzPath { get; private set; }

            public string Version { get; private set; }

            public Komponente(Type type, Licence licence)
            {
                var info = Assembly.GetAssembly(type).GetName();
                Name = info.Name;
                Version = info.Version.ToString();
                InitLizenz(licence);
            }

            public Komponente(Type type, string Name, string Version, Licence licence)
            {
                Assembly.GetAssembly(type);
                this.Name = Name;
                this.Version = Version;
                InitLizenz(licence);
            }

            /// <summary>
            /// Maps each license kind to a display label and a text file in the
            /// LizenzBeschreibungen folder under the application base directory. Several kinds
            /// share the label "MIT" or the Apache label but point at different files.
            /// </summary>
            private void InitLizenz(Licence licence)
            {
                var license = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LizenzBeschreibungen");
                if (licence == Licence.Apache2)
                {
                    Lizenz = "Apache License 2.0 (Apache)";
                    LizenzPath = Path.Combine(license, "Apache2.0.txt");
                }
                else if (licence == Licence.MITAutofac)
                {
                    Lizenz = "MIT";
                    LizenzPath = Path.Combine(license, "MIT-Autofac.txt");
                }
                else if (licence == Licence.MIT)
                {
                    Lizenz = "MIT";
                    LizenzPath = Path.Combine(license, "MIT.txt");
                }
                else if (licence == Licence.MITCostura)
                {
                    Lizenz = "MIT";
                    LizenzPath = Path.Combine(license, "MIT-Costura.txt");
                }
                else if (licence == Licence.Apache2EF)
                {
                    Lizenz = "Apache License 2.0 (Apache)";
                    LizenzPath = Path.Combine(license, "Apache2.0-EF.txt");
                }
                else if (licence == Licence.MainSoft)
                {
                    Lizenz = "MainSoft Technology";
                    LizenzPath = Path.Combine(license, "MainSoft.txt");
                }
                else if (licence == Licence.CefSharp)
                {
                    Lizenz = "CefSharp";
                    LizenzPath = Path.Combine(license, "CefSharp.txt");
                }
            }

            /// <summary>
            /// string.CompareTo compares culture-sensitively.
            /// </summary>
            public int CompareTo(Komponente other) => Name.CompareTo(other.Name);
        }

        /// <summary>
        /// The row comes from the focused row, not from the event arguments. SingleClick is set in
        /// the layout code, so one click on a cell makes this row the target. Any failure to open
        /// the file becomes an error message naming the component.
        /// </summary>
        private void repositoryItemHyperLinkEditLizenz_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            if (gridView2.GetRow(gridView2.FocusedRowHandle) is Komponente komponente)
            {
                try
                {
                    Process.Start(komponente.LizenzPath);
                }
                catch
                {
                    CoreFactory.CreateUserCommunicator(this).Error(komponente.Name, "Die Lizenzdatei konnte nicht geöffnet werden.");
                }
            }
        }

        /// <summary>
        /// Opens the component's Url the same way. A null or invalid Url ends in the catch block,
        /// which shows an error message with the attempted address.
        /// </summary>
        private void repositoryItemHyperLinkEditName_OpenLink(object sender, OpenLinkEventArgs e)
        {
            if (gridView2.GetRow(gridView2.FocusedRowHandle) is Komponente komponente)
            {
                try
                {
                    Process.Start(komponente.Url);
                }
                catch
                {
                    CoreFactory.CreateUserCommunicator(this).Error(komponente.Name, $"Die Url '{komponente.Url}' konnte nicht geöffnet werden.");
                }
            }
        }
    }
}
