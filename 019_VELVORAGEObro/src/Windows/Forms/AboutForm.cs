/*
 * Shows the about dialog with two grids and extends the base info text with licensee, server and
 * database details. One grid lists each available Kostenordnung file with its name and version.
 * The other lists bundled libraries with their version and links to their license files. The
 * static ShowLizenz and CreateLizenzController build the license dialog and its controller, and
 * the Lizenz button and the ShowLizenzDialog flag both lead to ShowLizenz. The static flags
 * isFormShown and isLizenzFormShown are shared by all instances, so only one about form and one
 * license dialog stay open at a time.
 */
namespace VELVORA.GEObüro.Windows.Forms {
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Net;
  using System.Reflection;
  using System.Windows.Forms;
  using DevExpress.Utils;
  using DevExpress.XtraBars;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Columns;
  using VELVORA.Core.Contracts;
  using VELVORA.Core.Data;
  using VELVORA.Core.Forms;
  using VELVORA.Core.Forms.Controls;
  using VELVORA.Core.Tools;
  using VELVORA.GEObüro.BL;
  using VELVORA.GEObüro.Contracts;
  using VELVORA.GEObüro.Data;
  using VELVORA.GEObüro.Data.OleDb;
  using VELVORA.GEObüro.Forms;
  using VELVORA.GEObüro.IO;
  using VELVORA.GEObüro.Lizenzen.Views;
  using VELVORA.GEObüro.ML;

  public class AboutForm : VELVORA.Core.Forms.AboutForm {
    /// <summary>
    /// Read and cleared once by AboutForm_Load; setting it true before showing the form opens the
    /// license dialog right after both grids are filled.
    /// </summary>
    public static bool ShowLizenzDialog;
    /// <summary>
    /// Set on the first Shown event and cleared on FormClosed, so a second about form closes itself
    /// as soon as it appears while another is open.
    /// </summary>
    private static bool isFormShown;
    /// <summary>
    /// Blocks reentry into ShowLizenz while its modal dialog is open; reset in a finally block so
    /// an exception from ShowDialog cannot leave it set.
    /// </summary>
    private static bool isLizenzFormShown;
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
    private readonly IGEObüroParameter parameter;
    public AboutForm(IGEObüroParameter parameter) {
      InitializeComponent();
      // All runtime wiring is skipped when the designer hosts the form.
      if(!DesignMode) {
        CreateLizenzController(CoreFactory.CreateUserCommunicator(this), false);
        // If another about form already holds the shared flag, this one closes right after
        // appearing; otherwise it takes the flag.
        this.Shown += (_, __) => {
          if(isFormShown) { Close(); } else {
            isFormShown = true;
          }
        };
        this.FormClosed += (_, __) => isFormShown = false;
        // Starts the clicked link target with the shell's default handler.
        hyperlinkLabelControl1.HyperlinkClick += (_, ee) => Process.Start(ee.Link);
      }
      this.parameter = parameter;
    }

    /// <summary>
    /// Replaces the base product text with the configured version string; revision is not used.
    /// </summary>
    protected override string GetProduktInfo(string revision) {
      return parameter.Version;
    }

    /// <summary>
    /// Builds an empty two-column table whose captions come from ml.ml_string with the given
    /// fallback texts; FillDatatable then adds the rows.
    /// </summary>
    private DataTable CreateDataTable() {
      var table = new DataTable {
        Columns = { { ml.ml_string(5766, "Kostenordnung"), typeof(string) }, { ml.ml_string(1368, "Version"), typeof(string) } }
      };
      return table;
    }

    /// <summary>
    /// Adds one row per path with the name and version read through KostenordnungsFile, which also
    /// receives the full path list and the manager's name set; an empty array leaves the table
    /// empty.
    /// </summary>
    private void FillDatatable(DataTable table, string[] KOs) {
      foreach(string kopath in KOs) {
        var ko = new KostenordnungsFile(kopath, KOs, GEObüroMain.gbform.KostenordnungsManager.KONamen);
        table.Rows.Add(new object[] { ko.GetKoName(), ko.GetKoVersion() });
      }
    }

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Resources supply the texts, fonts and positions. Grid 2's Name and Lizenz columns use
    /// single-click hyperlink editors wired to the OpenLink handlers. The trailing SetChildIndex(…,
    /// 0) calls leave groupControl1 frontmost, followed by groupControl2, Programm, button1 and
    /// panel1.
    /// </summary>
    private void InitializeComponent() {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.AboutForm));
      DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
      this.gbButtonLizenzinfo = new VELVORA.Core.Forms.Controls.GBButton();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.panel1 = new VELVORA.Core.Forms.GBPanel();
      this.hyperlinkLabelControl1 = new DevExpress.XtraEditors.HyperlinkLabelControl();
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
      this.gridControl2 = new DevExpress.XtraGrid.GridControl();
      this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemHyperLinkEditName = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
      this.gridColumnVersion = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnLizenz = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemHyperLinkEditLizenz = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
      this.groupControl2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEditName)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEditLizenz)).BeginInit();
      this.SuspendLayout();
      // 
      // Programm
      // 
      this.Programm.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("Programm.Appearance.Font")));
      this.Programm.Appearance.Options.UseFont = true;
      resources.ApplyResources(this.Programm, "Programm");
      // 
      // button1
      // 
      resources.ApplyResources(this.button1, "button1");
      // 
      // gbButtonLizenzinfo
      // 
      resources.ApplyResources(this.gbButtonLizenzinfo, "gbButtonLizenzinfo");
      this.gbButtonLizenzinfo.Name = "gbButtonLizenzinfo";
      this.gbButtonLizenzinfo.UseVisualStyleBackColor = false;
      this.gbButtonLizenzinfo.Click += new System.EventHandler(this.gbButtonLizenzinfo_Click);
      // 
      // gridControl1
      // 
      resources.ApplyResources(this.gridControl1, "gridControl1");
      gridLevelNode1.RelationName = "Level1";
      this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsBehavior.Editable = false;
      this.gridView1.OptionsBehavior.ReadOnly = true;
      this.gridView1.OptionsCustomization.AllowColumnMoving = false;
      this.gridView1.OptionsCustomization.AllowColumnResizing = false;
      this.gridView1.OptionsCustomization.AllowGroup = false;
      this.gridView1.OptionsView.ShowGroupPanel = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.hyperlinkLabelControl1);
      this.panel1.Controls.Add(this.gbButtonLizenzinfo);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // hyperlinkLabelControl1
      // 
      resources.ApplyResources(this.hyperlinkLabelControl1, "hyperlinkLabelControl1");
      this.hyperlinkLabelControl1.Name = "hyperlinkLabelControl1";
      // 
      // groupControl1
      // 
      this.groupControl1.Controls.Add(this.gridControl1);
      resources.ApplyResources(this.groupControl1, "groupControl1");
      this.groupControl1.Name = "groupControl1";
      // 
      // groupControl2
      // 
      this.groupControl2.Controls.Add(this.gridControl2);
      resources.ApplyResources(this.groupControl2, "groupControl2");
      this.groupControl2.Name = "groupControl2";
      // 
      // gridControl2
      // 
      resources.ApplyResources(this.gridControl2, "gridControl2");
      this.gridControl2.MainView = this.gridView2;
      this.gridControl2.Name = "gridControl2";
      this.gridControl2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEditName,
            this.repositoryItemHyperLinkEditLizenz});
      this.gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView2});
      // 
      // gridView2
      // 
      this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnVersion,
            this.gridColumnLizenz});
      this.gridView2.GridControl = this.gridControl2;
      this.gridView2.Name = "gridView2";
      this.gridView2.OptionsView.ShowGroupPanel = false;
      // 
      // gridColumnName
      // 
      resources.ApplyResources(this.gridColumnName, "gridColumnName");
      this.gridColumnName.ColumnEdit = this.repositoryItemHyperLinkEditName;
      this.gridColumnName.FieldName = "Name";
      this.gridColumnName.Name = "gridColumnName";
      // 
      // repositoryItemHyperLinkEditName
      // 
      resources.ApplyResources(this.repositoryItemHyperLinkEditName, "repositoryItemHyperLinkEditName");
      this.repositoryItemHyperLinkEditName.Name = "repositoryItemHyperLinkEditName";
      this.repositoryItemHyperLinkEditName.SingleClick = true;
      this.repositoryItemHyperLinkEditName.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.repositoryItemHyperLinkEditName_OpenLink);
      // 
      // gridColumnVersion
      // 
      resources.ApplyResources(this.gridColumnVersion, "gridColumnVersion");
      this.gridColumnVersion.FieldName = "Version";
      this.gridColumnVersion.Name = "gridColumnVersion";
      // 
      // gridColumnLizenz
      // 
      resources.ApplyResources(this.gridColumnLizenz, "gridColumnLizenz");
      this.gridColumnLizenz.ColumnEdit = this.repositoryItemHyperLinkEditLizenz;
      this.gridColumnLizenz.FieldName = "Lizenz";
      this.gridColumnLizenz.Name = "gridColumnLizenz";
      // 
      // repositoryItemHyperLinkEditLizenz
      // 
      resources.ApplyResources(this.repositoryItemHyperLinkEditLizenz, "repositoryItemHyperLinkEditLizenz");
      this.repositoryItemHyperLinkEditLizenz.Name = "repositoryItemHyperLinkEditLizenz";
      this.repositoryItemHyperLinkEditLizenz.SingleClick = true;
      this.repositoryItemHyperLinkEditLizenz.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.repositoryItemHyperLinkEditLizenz_OpenLink);
      // 
      // AboutForm
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.groupControl1);
      this.Controls.Add(this.groupControl2);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
      this.Name = "AboutForm";
      this.Load += new System.EventHandler(this.AboutForm_Load);
      this.Controls.SetChildIndex(this.panel1, 0);
      this.Controls.SetChildIndex(this.button1, 0);
      this.Controls.SetChildIndex(this.Programm, 0);
      this.Controls.SetChildIndex(this.groupControl2, 0);
      this.Controls.SetChildIndex(this.groupControl1, 0);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
      this.groupControl2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEditName)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEditLizenz)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Opens the license dialog against the shared GBDB instance, with this form as owner.
    /// </summary>
    private void gbButtonLizenzinfo_Click(object sender, EventArgs e) {
      ShowLizenz(GBDB.Instance, this);
    }

    /// <summary>
    /// Returns at once if a license dialog is already open. With downloadLizenz, the download
    /// command runs before the dialog appears; otherwise, if no license file exists, the file
    /// import command runs first. A null parentForm gives an unowned dialog with the default icon.
    /// </summary>
    public static void ShowLizenz(VELVORA.Core.Contracts.Data.IDbConnector connector, Form parentForm = null, bool downloadLizenz = false, bool allowUpdate = false) {
      if(isLizenzFormShown) { return; }
      var userCommunicator = CoreFactory.CreateUserCommunicator(parentForm);
      var controller = CreateLizenzController(userCommunicator, allowUpdate);
      // The help viewer falls back to a new HtmlHelpViewer when the main form or its viewer is
      // null.
      var (dbConnector, parameter, helpViewer) = (connector, new GEObüroParameter(userCommunicator, () => GEObüroMain.GBEinstellungen), GEObüroMain.gbform?.HelpViewer ?? new HtmlHelpViewer());
      using(var form = new LizenzInfoForm(controller, dbConnector, parameter, helpViewer)) {
        // Attaches drag-and-drop handling to the dialog; the handler object is not stored here.
        new LizenzFileDragDrop(form);
        if(parentForm != null) { form.Icon = parentForm.Icon; }
        if(downloadLizenz) {
          form.Controller.LizenzDownloadCommand.Execute(null);
        } else if(!GBDB.LizenzManager.ExistLizenzFile()) {
          form.Controller.FileImportCommand.Execute(null);
        }
        try {
          isLizenzFormShown = true;
          form.ShowDialog(parentForm);
        } finally { isLizenzFormShown = false; }
      }
    }

    /// <summary>
    /// The web proxy is created lazily, only when first requested. The update predicate is
    /// evaluated on each call: updating is allowed when allowUpdate is set or the
    /// "LizenzAktualisieren" right permits it, and in both cases only if a license file exists.
    /// </summary>
    public static LizenzInfoController CreateLizenzController(IUserCommunicator userCommunicator, bool allowUpdate = false) {
      return new LizenzInfoController(GBDB.LizenzManager, GBDB.LizenzManager.Lizenz, userCommunicator, new Lazy<WebProxy>(() => Net.WebProxy.CreateWebProxy()), new LizenzValidatorFactory(GBDB.LizenzManager).Create(),
        () => (allowUpdate || GEObüroMain.getZugriffsRecht("LizenzAktualisieren", true).Aufrufen.Erlaubt) && GBDB.LizenzManager.ExistLizenzFile()) {
        // Closes open forms in passes, then ends the message loop, pumps pending messages and
        // terminates the process with exit code 0.
        OnApplicationExit = () => {
          var forms = GetOpenForms();
          // The first pass runs if any form is open, since lastOpenForms starts at 0. Later passes
          // run only while the new snapshot holds more forms than the previous one. For example,
          // with 3 open forms the first pass closes them; if 1 remains, 1 > 3 is false and the
          // loop stops.
          for(var lastOpenForms = 0; ExistOpenForms(forms, lastOpenForms); forms = GetOpenForms()) {
            lastOpenForms = forms.Count;
            foreach(var openform in forms) { CloseForm(openform); }
          }
          Application.Exit();
          Application.DoEvents();
          Environment.Exit(0);
        }
      };
    }

    /// <summary>
    /// True only when the form count grew beyond the previous snapshot's count.
    /// </summary>
    private static bool ExistOpenForms(IList<Form> forms, int lastOpenForms) {
      return forms.Count > lastOpenForms;
    }

    /// <summary>
    /// Setting Cancel first makes a modal dialog return Cancel. Close is posted through BeginInvoke
    /// so it runs on the form's UI thread, and DoEvents pumps messages so the close is processed
    /// before the next form.
    /// </summary>
    private static void CloseForm(Form form) {
      form.DialogResult = DialogResult.Cancel;
      Action act = () => form.Close();
      form.BeginInvoke(act);
      Application.DoEvents();
    }

    /// <summary>
    /// Excludes splash forms and MDI containers; ordering by IsMdiChild puts non-child forms
    /// (false) before MDI children, so those close first.
    /// </summary>
    private static IList<Form> GetOpenForms() {
      return Application.OpenForms.Cast<Form>().Where(form => !(form is DevExpress.XtraSplashForm.SplashFormBase) && !form.IsMdiContainer).OrderBy(form => form.IsMdiChild).ToList();
    }




    /// <summary>
    /// Appends the licensee name, the server info from DatabaseInfo and the current database name
    /// to the base text, separated by CRLF.
    /// </summary>
    protected override string GetInfo(string revision, FileVersionInfo versionInfo) {
      var serverInfos = new DatabaseInfo(GBDB.Instance).GetServerInfos();
      var support = base.GetInfo(revision, versionInfo);
      support += "\r\nLizenznehmer: " + GBDB.LizenzManager.BueroName
               + "\r\n" + serverInfos + " "
               + "\r\nDatenbank: " + GBDB.Connection.Database;
      return support;
    }

    /// <summary>
    /// The flag is cleared before the click, so showing this form again does not reopen the license
    /// dialog.
    /// </summary>
    private void AboutForm_Load(object sender, EventArgs e) {
      this.InitKoModuleGrid();
      this.InitLibsGrid();
      if(ShowLizenzDialog) {
        ShowLizenzDialog = false;
        this.gbButtonLizenzinfo.PerformClick();
      }
    }
    /// <summary>
    /// Each entry names a type whose loaded assembly supplies the name and version. The list is
    /// sorted by Name and bound so the grid columns read the Name, Version and Lizenz properties.
    /// </summary>
    private void InitLibsGrid() {
      List<Komponente> Komponenten = new List<Komponente>();
      Komponenten.Add(new Komponente(typeof(CefSharp.Cef), Komponente.Licence.CefSharp) {
        Url = "https://cefsharp.github.io/"
      });
      Komponenten.Add(new Komponente(typeof(ZXing.BarcodeReader), Komponente.Licence.Apache2) {
        Url = "https://zxingnet.codeplex.com/"
      });
      Komponenten.Add(new Komponente(typeof(Autofac.ContainerBuilder), Komponente.Licence.MITAutofac) {
        Url = "https://autofac.org/"
      });
      Komponenten.Add(new Komponente(typeof(AutoMapper.Mapper), Komponente.Licence.MIT) {
        Url = "https://automapper.org/"
      });
      Komponenten.Add(new Komponente(typeof(Z.EntityFramework.Plus.BatchUpdateManager), Komponente.Licence.MIT) {
        Url = "http://entityframework-plus.net"
      });
      Komponenten.Add(new Komponente(typeof(Z.Expressions.Eval), Komponente.Licence.MIT) {
        Url = "https://github.com/zzzprojects/Eval-Expression.NET"
      });
      Komponenten.Add(new Komponente(typeof(System.Data.Entity.DbContext), Komponente.Licence.Apache2EF) {
        Url = "https://github.com/aspnet/EntityFramework6"
      });
      Komponenten.Add(new Komponente(typeof(s2industries.ZUGFeRD.AdditionalReferencedDocument), Komponente.Licence.Apache2) {
        Url = "https://github.com/stephanstapel/ZUGFeRD-csharp"
      });
      Komponenten.Add(new Komponente(typeof(Newtonsoft.Json.JsonConverter), Komponente.Licence.MainSoft) {
        Url = "https://www.newtonsoft.com/json"
      });
      Komponenten.Add(new Komponente(typeof(GMap.NET.GMaps), Komponente.Licence.MainSoft) {
        Url = "https://github.com/judero01col/GMap.NET"
      });
      Komponenten.Add(new Komponente(typeof(FileHelpers.ConverterBase), Komponente.Licence.MIT) {
        Url = "https://github.com/MarcosMeli/FileHelpers"
      });
      Komponenten.Add(new Komponente(typeof(SqlKata.Query), Komponente.Licence.MIT) {
        Url = "https://github.com/sqlkata/querybuilder"
      });
      // Name and version are given explicitly instead of being read from the assembly.
      Komponenten.Add(new Komponente(typeof(VELVORA.Trafo.Proj), "Proj", "4.7.0", Komponente.Licence.MIT) {
        Url = "https://proj.org/index.html"
      });
      Komponenten.Add(new Komponente(typeof(ICSharpCode.SharpZipLib.Zip.ZipFile), Komponente.Licence.MIT) {
        Url = "https://github.com/icsharpcode/SharpZipLib"
      });
      Komponenten.Add(new Komponente(typeof(MimeKit.MimeMessage), Komponente.Licence.MIT) {
        Url = "https://github.com/jstedfast/MimeKit"
      });

      // Uses Komponente.CompareTo, a culture-sensitive comparison of Name.
      Komponenten.Sort();

      this.gridControl2.DataSource = Komponenten;
    }
    private void InitKoModuleGrid() {
      DataTable table = this.CreateDataTable();
      this.FillDatatable(table, GEObüroMain.gbform.KostenordnungsManager.AvailableKOs);
      this.gridControl1.DataSource = table;
      this.gridView1.Columns["Version"].Width = 10;
    }

    /// <summary>
    /// Finds the component through the focused row, not the event args, and reports an error titled
    /// with its name if the shell cannot open its license file.
    /// </summary>
    private void repositoryItemHyperLinkEditLizenz_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e) {
      var row = this.gridView2.GetRow(this.gridView2.FocusedRowHandle) as Komponente;

      if(row != null) {
        try {
          Process.Start(row.LizenzPath);
        } catch {
          CoreFactory.CreateUserCommunicator(this).Error(row.Name, "Die Lizenzdatei konnte nicht geöffnet werden.");
        }
      }
    }

    /// <summary>
    /// Same lookup as the license link, but starts the component's Url.
    /// </summary>
    private void repositoryItemHyperLinkEditName_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e) {
      var row = this.gridView2.GetRow(this.gridView2.FocusedRowHandle) as Komponente;

      if(row != null) {
        try {
          Process.Start(row.Url);
        } catch {
          CoreFactory.CreateUserCommunicator(this).Error(row.Name, "Die Url '" + row.Url + "' konnte nicht geöffnet werden.");
        }
      }
    }



    /// <summary>
    /// One grid row per library, holding its name, version, license label and the path of its
    /// license text under the LizenzBeschreibungen folder of the application base directory.
    /// </summary>
    private class Komponente : IComparable<Komponente> {
      public enum Licence {
        Apache2, // Apache License 2.0 (Apache)
        MITAutofac,
        Apache2EF, // Apache License 2.0 (Apache)
        MITCostura,
        MIT,
        MainSoft, // MainSoft.txt
        CefSharp, //CefSharp.txt
      }

      public string Name { get; private set; }
      public string Url { get; set; }
      public string Lizenz { get; private set; }
      public string LizenzPath { get; private set; }
      public string Version { get; private set; }

      public Komponente(Type type, Licence licence) {
        AssemblyName assemblyName = Assembly.GetAssembly(type).GetName();
        this.Name = assemblyName.Name;
        this.Version = assemblyName.Version.ToString();
        this.InitLizenz(licence);
      }
      public Komponente(Type type, string Name, string Version, Licence licence) {
        Assembly.GetAssembly(type);
        this.Name = Name;
        this.Version = Version;
        this.InitLizenz(licence);
      }

      /// <summary>
      /// Maps each enum value to a display label and a text file; the MIT variants share the label
      /// "MIT" but point to different files.
      /// </summary>
      private void InitLizenz(Licence licence) {
        var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LizenzBeschreibungen");
        if(licence == Licence.Apache2) {
          this.Lizenz = "Apache License 2.0 (Apache)";
          this.LizenzPath = Path.Combine(
            directory,
            "Apache2.0.txt");
        } else if(licence == Licence.MITAutofac) {
          this.Lizenz = "MIT";
          this.LizenzPath = Path.Combine(directory, "MIT-Autofac.txt");
        } else if(licence == Licence.MIT) {
          this.Lizenz = "MIT";
          this.LizenzPath = Path.Combine(directory, "MIT.txt");
        } else if(licence == Licence.MITCostura) {
          this.Lizenz = "MIT";
          this.LizenzPath = Path.Combine(directory, "MIT-Costura.txt");
        } else if(licence == Licence.Apache2EF) {
          this.Lizenz = "Apache License 2.0 (Apache)";
          this.LizenzPath = Path.Combine(directory, "Apache2.0-EF.txt");
        } else if(licence == Licence.MainSoft) {
          this.Lizenz = "MainSoft Technology";
          this.LizenzPath = Path.Combine(directory, "MainSoft.txt");
        } else if(licence == Licence.CefSharp) {
          this.Lizenz = "CefSharp";
          this.LizenzPath = Path.Combine(directory, "CefSharp.txt");
        }
      }

      /// <summary>
      /// Orders components by Name for Komponenten.Sort.
      /// </summary>
      public int CompareTo(Komponente other) {
        return this.Name.CompareTo(other.Name);
      }
    }

  }
}
