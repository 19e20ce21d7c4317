/*
 * Management-cockpit page with two tabs, an overview and a set of dashboard views, placed in a
 * DevExpress layout. The constructor builds the designer controls first, then the view and
 * overview controllers, and joins them in a ManagementCockpitController. New, delete, save,
 * refresh and print requests are delegated to that controller. On the first Load the tab pages are
 * wired up, and data is loaded whenever ReadyForLoading turns true.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ManagementCockpit;
using VELVORA.GEObüro.ManagementCockpit.Forms;
using VELVORA.GEObüro.ManagementCockpit.Initializer;
using Form = VELVORA.GEObüro.Windows.Forms.Firma;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ManagementCockpit;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using Core.Data;

  public class GBManagementCockpit : GBControl
  {
    public override object Settings
    {
      // Packs three elements. The setter reads them back by position, so the order must stay: base
      // settings, dashboard order, active view.
      get
      {
        var settings = base.Settings;
        return new object[]
        {
          settings,
          controller.DashboardOrder,
          controller.ActiveView,
        };
      }
      set
      {
        // A value that is not an array goes to the base unchanged, and the controller keeps its
        // current order and view.
        if (value is object[])
        {
          var settings = (object[])value;
          base.Settings = settings[0];
          controller.DashboardOrder = (Guid[])settings[1];
          controller.ActiveView = (ManagementCockpitController.View)(int)settings[2];
        }
        else
        {
          base.Settings = value;
        }
      }
    }

    private AnsichtenController ansichtController;
    private ÜbersichtController übersichtController;
    private ManagementCockpitController controller;

    private LayoutControl layoutControl;
    private LayoutControlGroup layoutControlGroupTabs;
    private Ansichten ansichten;
    private Übersicht übersicht;
    private TabbedControlGroup tabbedControlGroup;
    private LayoutControlGroup layoutControlGroupAnsichten;
    private LayoutControlItem layoutControlItemAnsichten;
    private LayoutControlGroup layoutControlGroupÜbersicht;
    private LayoutControlItem layoutControlItemÜbersicht;


    public GBManagementCockpit()
    {
      // Must run first, because the factory calls below use the ansichten and übersicht controls
      // it creates.
      InitializeComponent();
      deleteable = true;
      ds = new DataSet();
      Load += LoadControl;

      var factory = new ControllerFactory();
      // The callback ignores its argument, since SetSelect always queries the whole
      // GBManagementCockpit table.
      ansichtController = factory.CreateAnsichtenController(GEObüroMain.gbform, ds, ansichten, ansichten.DashboardViewer, () => SetSelect(null));
      // A separate Firma instance feeds company changes to the overview controller. It is disposed
      // along with this control, and each company change reloads the dashboards.
      var firma = new Form(null);
      Disposed += (_, __) => firma.Dispose();
      firma.FirmaIdChanged += gbform_FirmaIdChanged;
      übersichtController = factory.CreateÜbersichtController(firma, übersicht.LayoutÜbersicht, ansichten, übersicht.DateRangeController);
      controller = new ManagementCockpitController(übersichtController, ansichtController);
    }

    public override void InitializeForFirstUsage()
    {
      base.InitializeForFirstUsage();

      // The direct cast requires the containing form to be a VELVORAForm.
      var form = (Core.Forms.VELVORAForm)FindForm();
      form.HelpUri.CustomHelpUri += HelpUri_CustomHelpUri;
    }

    private void HelpUri_CustomHelpUri(object sender, HelpUriEventArgs e)
    {
      e.Uri = "ManagementCockpit/ManagementCockpit.htm";
    }

    private void LoadControl(object sender, EventArgs eventArgs)
    {
      // Unsubscribes itself so the tab pages are set up only once, even if Load is raised again.
      Load -= LoadControl;

      LoadTabPages();
      ReadyForLoadingChanged += form_Activated;
    }

    private void form_Activated(object sender, EventArgs e)
    {
      // Data is loaded each time readiness switches on, not when it switches off.
      if (ReadyForLoading)
      {
        controller.LoadData();
      }
    }

    private void LoadTabPages()
    {
      new TabPageInitializer(controller, tabbedControlGroup, layoutControlGroupÜbersicht, layoutControlGroupAnsichten);
      übersicht.Init(übersichtController);
      ansichten.Init(ansichtController);
      new TabPageChangedInitializer(controller, tabbedControlGroup, layoutControlGroupÜbersicht, ManagementCockpitController.View.Übersicht);
      new TabPageChangedInitializer(controller, tabbedControlGroup, layoutControlGroupAnsichten, ManagementCockpitController.View.Ansichten);
    }

    private void gbform_FirmaIdChanged(object sender, FirmaEventArgs e)
    {
      ansichtController.LoadDashboards();
    }

    public override bool HasChanges()
    {
      // Nothing counts as changed while the save command cannot run, whatever the base reports.
      if (!controller.SaveCommand.CanExecute(null))
        return false;

      return base.HasChanges();
    }

    private DefaultCommand GetCommand(string name)
    {
      // Maps command names to the controller's commands; any other name gives null.
      switch (name)
      {
        case "Neu":
          return controller.NewCommand;
        case "Löschen":
          return controller.RemoveCommand;
        case "Speichern":
          return controller.SaveCommand;
        default:
          return null;
      }
    }

    protected override CommandBuilder createCommandBuilder(OleDbDataAdapter da)
    {
      var builder = base.createCommandBuilder(da);
      // Adds XmlDaten to the column exceptions of the builder the base creates.
      builder.ColumnExceptions.Add("XmlDaten");
      return builder;
    }

    public override IGBZugriffsrecht GetZugriffsrecht()
    {
      // Works on a clone so the base rights stay untouched. Each right is granted only if the base
      // allows it or sets none, and the matching command is enabled; for example, Löschen allowed
      // by the base but with RemoveCommand disabled gives false.
      var zugriffsrecht = (GBZugriffsrecht)((GBZugriffsrecht)base.GetZugriffsrecht()).Clone();
      zugriffsrecht.Neu = new RechteObjekt((zugriffsrecht.Neu == null || zugriffsrecht.Neu.Erlaubt) && controller.NewCommand.Enabled);
      zugriffsrecht.Löschen = new RechteObjekt((zugriffsrecht.Löschen == null || zugriffsrecht.Löschen.Erlaubt) && controller.RemoveCommand.Enabled);
      zugriffsrecht.Speichern = new RechteObjekt((zugriffsrecht.Speichern == null || zugriffsrecht.Speichern.Erlaubt) && controller.SaveCommand.Enabled);
      return zugriffsrecht;
    }

    protected override void Addnew()
    {
      controller.NewCommand.Execute(null);
    }

    protected override void BeforeNeu(FormDetail f)
    {
    }

    public override void SetSelect(SelectEventArgs e)
    {
      var args = new SelectEventArgs("SELECT * FROM GBManagementCockpit");
      base.SetSelect(args);
    }

    public override void SaveChanges()
    {
      // The base save runs only when Command.Execute reports success for the controller's save
      // command.
      if (!Command.Execute(controller.SaveCommand, null))
        return;

      base.SaveChanges();
    }

    public override void OnLöschen()
    {
      // Errors from removing are shown as a message instead of propagating.
      try
      {
        controller.RemoveCommand.Execute(null);
      }
      catch (Exception exception)
      {
        ErrorMessage(exception.Message);
      }
    }

    public override void OnAktualisieren()
    {
      controller.LoadData();
    }

    protected override void DoPrint(bool voransicht)
    {
      if (voransicht)
        controller.ShowPrintPreviewCommand.Execute(null);
      else
        controller.PrintCommand.Execute(null);
    }

    /// <summary>
    /// Builds a root group holding a tab group with two pages, the overview (selected first) and
    /// the views, each filled by one control.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(GBManagementCockpit));
      layoutControl = new LayoutControl();
      ansichten = new Ansichten();
      übersicht = new Übersicht();
      layoutControlGroupTabs = new LayoutControlGroup();
      tabbedControlGroup = new TabbedControlGroup();
      layoutControlGroupÜbersicht = new LayoutControlGroup();
      layoutControlItemÜbersicht = new LayoutControlItem();
      layoutControlGroupAnsichten = new LayoutControlGroup();
      layoutControlItemAnsichten = new LayoutControlItem();
      ((ISupportInitialize)layoutControl).BeginInit();
      layoutControl.SuspendLayout();
      ((ISupportInitialize)layoutControlGroupTabs).BeginInit();
      ((ISupportInitialize)tabbedControlGroup).BeginInit();
      ((ISupportInitialize)layoutControlGroupÜbersicht).BeginInit();
      ((ISupportInitialize)layoutControlItemÜbersicht).BeginInit();
      ((ISupportInitialize)layoutControlGroupAnsichten).BeginInit();
      ((ISupportInitialize)layoutControlItemAnsichten).BeginInit();
      SuspendLayout();

      // layoutControl
      resources.ApplyResources(layoutControl, "layoutControl");
      layoutControl.AllowCustomization = false;
      layoutControl.Appearance.DisabledLayoutGroupCaption.GradientMode = (LinearGradientMode)resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.GradientMode");
      layoutControl.Appearance.DisabledLayoutGroupCaption.Image = (Image)resources.GetObject("layoutControl.Appearance.DisabledLayoutGroupCaption.Image");
      layoutControl.Appearance.DisabledLayoutItem.GradientMode = (LinearGradientMode)resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.GradientMode");
      layoutControl.Appearance.DisabledLayoutItem.Image = (Image)resources.GetObject("layoutControl.Appearance.DisabledLayoutItem.Image");
      layoutControl.Controls.Add(ansichten);
      layoutControl.Controls.Add(übersicht);
      layoutControl.Name = "layoutControl";
      layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1232, 329, 250, 350);
      layoutControl.Root = layoutControlGroupTabs;

      // ansichten
      resources.ApplyResources(ansichten, "ansichten");
      ansichten.Name = "ansichten";

      // übersicht
      resources.ApplyResources(übersicht, "übersicht");
      übersicht.Name = "übersicht";

      // layoutControlGroupTabs
      resources.ApplyResources(layoutControlGroupTabs, "layoutControlGroupTabs");
      layoutControlGroupTabs.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Vertical;
      layoutControlGroupTabs.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      layoutControlGroupTabs.GroupBordersVisible = false;
      layoutControlGroupTabs.Items.AddRange(new BaseLayoutItem[] { tabbedControlGroup });
      layoutControlGroupTabs.Location = new Point(0, 0);
      layoutControlGroupTabs.Name = "layoutControlGroupTabs";
      layoutControlGroupTabs.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      layoutControlGroupTabs.ShowTabPageCloseButton = true;
      layoutControlGroupTabs.Size = new Size(877, 867);
      layoutControlGroupTabs.TextVisible = false;

      // tabbedControlGroup
      resources.ApplyResources(tabbedControlGroup, "tabbedControlGroup");
      tabbedControlGroup.Location = new Point(0, 0);
      tabbedControlGroup.Name = "tabbedControlGroup";
      tabbedControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      tabbedControlGroup.SelectedTabPage = layoutControlGroupÜbersicht;
      tabbedControlGroup.SelectedTabPageIndex = 0;
      tabbedControlGroup.Size = new Size(873, 863);
      tabbedControlGroup.TabPages.AddRange(new BaseLayoutItem[] { layoutControlGroupÜbersicht, layoutControlGroupAnsichten });

      // layoutControlGroupÜbersicht
      resources.ApplyResources(layoutControlGroupÜbersicht, "layoutControlGroupÜbersicht");
      layoutControlGroupÜbersicht.Items.AddRange(new BaseLayoutItem[] { layoutControlItemÜbersicht });
      layoutControlGroupÜbersicht.Location = new Point(0, 0);
      layoutControlGroupÜbersicht.Name = "layoutControlGroupÜbersicht";
      layoutControlGroupÜbersicht.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      layoutControlGroupÜbersicht.Size = new Size(863, 831);

      // layoutControlItemÜbersicht
      layoutControlItemÜbersicht.Control = übersicht;
      resources.ApplyResources(layoutControlItemÜbersicht, "layoutControlItemÜbersicht");
      layoutControlItemÜbersicht.Location = new Point(0, 0);
      layoutControlItemÜbersicht.Name = "layoutControlItemÜbersicht";
      layoutControlItemÜbersicht.Size = new Size(863, 831);
      layoutControlItemÜbersicht.TextSize = new Size(0, 0);
      layoutControlItemÜbersicht.TextToControlDistance = 0;
      layoutControlItemÜbersicht.TextVisible = false;

      // layoutControlGroupAnsichten
      resources.ApplyResources(layoutControlGroupAnsichten, "layoutControlGroupAnsichten");
      layoutControlGroupAnsichten.Items.AddRange(new BaseLayoutItem[] { layoutControlItemAnsichten });
      layoutControlGroupAnsichten.Location = new Point(0, 0);
      layoutControlGroupAnsichten.Name = "layoutControlGroupAnsichten";
      layoutControlGroupAnsichten.Size = new Size(863, 831);

      // layoutControlItemAnsichten
      layoutControlItemAnsichten.Control = ansichten;
      resources.ApplyResources(layoutControlItemAnsichten, "layoutControlItemAnsichten");
      layoutControlItemAnsichten.Location = new Point(0, 0);
      layoutControlItemAnsichten.Name = "layoutControlItemAnsichten";
      layoutControlItemAnsichten.Size = new Size(863, 831);
      layoutControlItemAnsichten.TextSize = new Size(0, 0);
      layoutControlItemAnsichten.TextToControlDistance = 0;
      layoutControlItemAnsichten.TextVisible = false;

      // GBManagementCockpit
      resources.ApplyResources(this, "$this");
      Controls.Add(layoutControl);
      Name = "GBManagementCockpit";
      ((ISupportInitialize)layoutControl).EndInit();
      layoutControl.ResumeLayout(false);
      ((ISupportInitialize)layoutControlGroupTabs).EndInit();
      ((ISupportInitialize)tabbedControlGroup).EndInit();
      ((ISupportInitialize)layoutControlGroupÜbersicht).EndInit();
      ((ISupportInitialize)layoutControlItemÜbersicht).EndInit();
      ((ISupportInitialize)layoutControlGroupAnsichten).EndInit();
      ((ISupportInitialize)layoutControlItemAnsichten).EndInit();
      ResumeLayout(false);
    }
  }
}
