/*
 * Article master control that shows modules in a tree list, articles in a grid and an HTML editor,
 * all driven by one MainController resolved from a private Autofac container. The constructor
 * order matters: the container is built first, then the fields that resolve from it, then a chain
 * of initializer objects that bind the views to the controller's tree, article and module
 * sub-controllers. Reloads go through OnAktualisieren, which runs the controller's ReloadCommand
 * behind a wait view. The article controller's Loading and Loaded events bracket grid updates.
 * Each tree selection change re-applies the add and delete rights for the grid.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Initializer;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Initializer;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Artikelstamm.Policies;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.IO.Kommandos;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public partial class GBArtikelstamm : GBControl, IExecutor, IGridControlProvider
  {
    /// <summary>
    /// Key for the grid layout setting; the restore and registration calls below pass the same text
    /// as a literal, so all three must stay equal.
    /// </summary>
    private const string SettingsGuid_GridControl = "D31F02BE-0548-434A-A3DA-FB8A37A6080D";

    /// <summary>
    /// Resolved in InitFields and stays null in design mode, because the constructor returns before
    /// InitFields runs.
    /// </summary>
    private MainController controller;

    /// <summary>
    /// Written only by the Settings setter when an ArtikelstammSettings arrives; the getter builds
    /// a fresh object and does not read it.
    /// </summary>
    private ArtikelstammSettings settings;

    private ArtikelPolicyManager artikelPolicyManager;

    private ModulePolicyManager modulePolicyManager;

    /// <summary>
    /// Rights resolved by the name "artikelstammRecht"; its Löschen, Neu and Speichern flags gate
    /// deleting and adding grid rows.
    /// </summary>
    private GBZugriffsrecht artikelstammRecht;

    private SettingsControlManager settingsControlManager;

    /// <summary>
    /// Assigned when the settings manager queries its items; until then the restore in
    /// AutoGridColumnInitializer1_SetSettings receives null.
    /// </summary>
    private ISettingsItem settingsItemGridControl;

    /// <summary>
    /// Each control builds its own container in InitIoC and disposes it when the control is
    /// disposed.
    /// </summary>
    public Autofac.IContainer IoC { get; private set; }

    public GBArtikelstamm()
    {
      this.InitializeComponent();
      // Design mode stops right after InitializeComponent, so no container, controller or event
      // wiring exists there.
      if (System.Windows.Forms.Designer.DesignMode)
      {
        return;
      }
      this.DockManager = this.dockManagerArtikel;
      ConfigureDockManager.Configure(this.DockManager);
      // Assigns a static member, so the tax info it sets applies beyond this control.
      AbrechnungsartBerechnung.SteuerInfo = GEObüroMain.GBEinstellungen;
      // Must come first: InitFields, InitDragAndDrop, Initializer and the context menus all
      // resolve services from IoC.
      this.InitIoC();
      this.InitFields();
      this.InitAutoGrid();
      this.InitDragAndDrop();
      this.Initializer();
      this.InitEvents();
      this.InitTreeItemContextMenu();
      this.InitBackgroundContextMenu();
      this.InitSettings();
      // Works through the IGridControlProvider members at the end of this class, which hand out
      // gridControl1 and its column manager.
      AddStandardContextMenuToGridControl.Process(this);
      this.Load += new EventHandler(this.GBArtikelstamm_Load_HideMenuItems);
    }

    /// <summary>
    /// Runs once, since it unsubscribes itself before hiding New and Delete in the host form's
    /// menu.
    /// </summary>
    private void GBArtikelstamm_Load_HideMenuItems(object sender, EventArgs e)
    {
      this.Load -= new EventHandler(this.GBArtikelstamm_Load_HideMenuItems);
      FormDetail formDetail = this.FormDetail;
      formDetail.MenuManager.VisibleNew = false;
      formDetail.MenuManager.VisibleDelete = false;
    }

    private void InitSettings()
    {
      // Registers this control with a fixed settings key; the items to persist are supplied later
      // through QueryItems.
      this.settingsControlManager = new SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", null);
      this.settingsControlManager.QueryItems += new Action<ISettingItemProvider>(this.SettingsControlManager_QueryItems);
      this.autoGridColumnInitializer1.SetSettings += new Action(this.AutoGridColumnInitializer1_SetSettings);
    }

    private void AutoGridColumnInitializer1_SetSettings()
    {
      // Restores the grid layout from the item captured in SettingsControlManager_QueryItems.
      this.settingsControlManager.SettingsController.Restore("D31F02BE-0548-434A-A3DA-FB8A37A6080D", this.settingsItemGridControl);
    }

    private void SettingsControlManager_QueryItems(ISettingItemProvider settingsProvider)
    {
      // Registers the grid, the layout and the tree for persistence; only the grid item is kept,
      // for the restore above.
      this.settingsItemGridControl = settingsProvider.Add(this.gridControl1, "D31F02BE-0548-434A-A3DA-FB8A37A6080D", "Artikeldaten GridControl");
      settingsProvider.Add(this.layoutControlArtikel, "E88F9BF9-E8CA-4D78-B7D7-09CC660D6B1C", "Artikellayout");
      settingsProvider.Add(this.treeList1, "D86E86BE-139D-49AA-B778-B7F075DB95D5", "Modulbaum");
    }

    private void InitFields()
    {
      this.ContextMenu = null;
      // Overrides the designer's EditMode false, so the HTML editor is editable at run time.
      this.abrechnungsartHtmlEditControl1.EditMode = true;
      this.controller = this.IoC.Resolve<MainController>();
      this.artikelstammRecht = this.IoC.ResolveNamed<GBZugriffsrecht>("artikelstammRecht");
      this.artikelPolicyManager = this.IoC.Resolve<ArtikelPolicyManager>();
      this.modulePolicyManager = this.IoC.Resolve<ModulePolicyManager>();
    }

    private void InitEvents()
    {
      // Reloads on every change of ReadyForLoading, whatever the new value, because the handler
      // ignores it.
      base.ReadyForLoadingChanged += delegate(object _, EventArgs __)
      {
        this.OnAktualisieren();
      };
      // BeginUpdate here and EndUpdate on Loaded must pair up, or the grid stays locked against
      // repainting.
      this.controller.ArtikelstammController.Loading += delegate(object _, EventArgs __)
      {
        this.gridControl1.BeginUpdate();
      };
      this.controller.ArtikelstammController.Loaded += delegate(object _, EventArgs __)
      {
        this.gridControl1.EndUpdate();
      };
      // Lookup editors for the tree columns are attached after the first completed load; see
      // controller_LoadedOnlyOnce.
      this.controller.ArtikelstammController.Loaded += new EventHandler(this.controller_LoadedOnlyOnce);
      this.controller.TreeController.TreeItemReader.BuiltTree += delegate(object _, EventArgs __)
      {
        // A rebuilt tree can rename modules and accounts, so the lookup sources and the grid are
        // refreshed before the tree repaints.
        this.RefreshForeignNameColumns();
        this.treeList1.Refresh();
      };
      this.controller.RechnungsmodulController.Saved += delegate(object sender, EventArgs e)
      {
        this.RefreshForeignNameColumns();
      };
      this.controller.RechnungsmodulController.Saved += delegate (object _, EventArgs __)
      {
          // Clears the column manager's loader filter after each module save; this runs after the
          // name refresh above because it is subscribed later.
          autoGridColumnInitializer1.AutoGridColumnManager.SetLoaderFilter(null);
      };
      this.gridView1.CustomRowFilter += delegate(object sender, RowFilterEventArgs e)
      {
        // Maps the view row to the binding source item; rows that are not IArtikel keep the grid's
        // default visibility.
        if (!(this.iArtikelBindingSource[e.ListSourceRow] is IArtikel artikel))
        {
          return;
        }
        e.Visible = this.controller.ArtikelstammController.ShouldBeVisible(artikel);
      };
      this.controller.TreeController.SelectedItemChanged += delegate(object sender, EventArgs e)
      {
        this.ExpandHaupteintrag();
      };
      this.controller.TreeController.SelectedItemChanged += delegate(object sender, EventArgs e)
      {
        this.SetPolicy();
      };
    }

    /// <summary>
    /// Disables deleting and adding in the grid unless a module is selected, its policy allows it
    /// and the user has the rights. Example: with no module selected the policy is null, so both
    /// are off and the new-item row is hidden; with a policy that allows adding but no Speichern
    /// right, adding is still off.
    /// </summary>
    private void SetPolicy()
    {
      IPolicy policyBy = this.controller.TreeController.SelectedModulId.HasValue ? this.artikelPolicyManager.GetPolicyBy(this.controller.TreeController.SelectedModulId) : null;
      this.gridView1.OptionsBehavior.AllowDeleteRows = (((object)policyBy != null) && policyBy.IsDeletable(null) && this.artikelstammRecht.Löschen.Erlaubt) ? DefaultBoolean.True : DefaultBoolean.False;
      bool allowAdd = (object)policyBy != null && policyBy.AllowAdd() && this.artikelstammRecht.Neu.Erlaubt && this.artikelstammRecht.Speichern.Erlaubt;
      this.gridView1.OptionsBehavior.AllowAddRows = allowAdd ? DefaultBoolean.True : DefaultBoolean.False;
      this.gridView1.OptionsView.NewItemRowPosition = allowAdd ? NewItemRowPosition.Bottom : NewItemRowPosition.None;
    }

    /// <summary>
    /// Checks only top-level nodes and matches them to the selected item by reference on Tag;
    /// nested nodes are never expanded here.
    /// </summary>
    private void ExpandHaupteintrag()
    {
      if (this.controller.TreeController.SelectedItem is MainArtikelgruppenItem)
      {
        foreach (TreeListNode node in this.treeList1.Nodes)
        {
          if (node.Tag == this.controller.TreeController.SelectedItem)
          {
            node.Expanded = true;
          }
        }
      }
    }

    /// <summary>
    /// Each initializer is created only for the event wiring its constructor sets up and is not
    /// kept. The tree binding initializer is held in a local because the loader initializer needs
    /// it.
    /// </summary>
    private void Initializer()
    {
      new CssHtmlControlInitializer(this.abrechnungsartHtmlEditControl1);
      new ReadonlyCellInitializer(this.gridView1, this.artikelPolicyManager);
      new ReadonlyTreeListCellInitializer(this.treeList1, this.modulePolicyManager);
      new GridViewBindingInitializer(this.gridView1, this.controller.ArtikelstammController, this.iArtikelBindingSource);
      new TreeListInitializer(this.treeList1);
      TreeListBindingInitializer treeListBindingInitializer = new TreeListBindingInitializer(this.treeList1, this.controller.TreeController);
      new TreeListLoaderInitializer(this.treeList1, this.controller.TreeController, treeListBindingInitializer);
      new TreeNodeContextMenuInitializer(this.treeList1, this.contextMenuStripModule, this.contextMenuStripBackground);
      new HtmlEditInitializer(this.abrechnungsartHtmlEditControl1, this.controller.ArtikelstammController);
      new HtmlEditAutoCompleteInitializer(this.abrechnungsartHtmlEditControl1, this.controller.ArtikelstammController, this.controller.TreeController);
      new TreeListEditingInitializer(this.treeList1, this.controller.TreeController.RechnungsmodulController);
      // Delete-key handling asks AreSelectedRowsDeletable before removing rows.
      new GridControlDeleteRowsByKeyInitializer(this.gridControl1, this.gridView1, AreSelectedRowsDeletable);
      new TreeListDeletionInitializer(this.treeList1, this.controller.RechnungsmodulController, this.controller.TreeController);
      new SuchenUndErsetzenInitializer(this.suchenUndErsetzenToolStripMenuItem, this.controller.ArtikelstammController, this.IoC.Resolve<IUserCommunicator>(), this.abrechnungsartHtmlEditControl1,this);
      new GridViewConstraintExceptionInitializer(this.gridView1);
    }

    private void InitIoC()
    {
      ContainerBuilder cb = new ContainerBuilder();
      cb.RegisterModule(new ArtikelstammModule());
      cb.RegisterModule(new DataBaseModule());
      cb.RegisterModule(new ServiceModule());
      this.IoC = cb.Build();
      // Ties the container's lifetime to the control.
      this.Disposed += delegate { this.IoC.Dispose(); };
    }

    private void InitAutoGrid()
    {
      // Maps each foreign-key field to a lookup key starting with "#"; the same keys are matched
      // in AutoGridColumnManager_AddedRepositoryItem_Umsatzsteuer and controller_LoadedOnlyOnce.
      this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("ERechnungEinheitId", "#UnitCode");
      this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("RechnungsmodulId", "#Rechnungsmodul");
      this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("ErlöskontoId", "#Erlöskonto");
      this.autoGridColumnInitializer1.AutoGridColumnManager.ForeignKeyColumnNames.Add("Umsatzsteuer", "#Umsatzsteuer");
      // Registers this control as the IExecutor; its CanExecute returns false for every field.
      this.autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder.RegisterInstance<IExecutor>(this);
      this.autoGridColumnInitializer1.GridControl = this.gridControl1;
      this.autoGridColumnInitializer1.AutoGridColumnManager.AddedRepositoryItem += new EventHandler<RepositoryInfoArgs>(this.AutoGridColumnManager_AddedRepositoryItem_Umsatzsteuer);
      this.autoGridColumnInitializer1.AutoGridColumnManager.CustomConfigureColumn += new Action<GridColumn>(this.AutoGridColumnManager_CustomConfigureColumn_SetPrecisionForBetrag);
    }

    /// <summary>
    /// Gives both price columns a currency edit mask with the configured precision, e.g. precision
    /// 2 gives "c2". Their editor must be a RepositoryItemTextEdit, or the cast yields null and
    /// setting the mask throws.
    /// </summary>
    private void AutoGridColumnManager_CustomConfigureColumn_SetPrecisionForBetrag(GridColumn column)
    {
      string fieldName = column.FieldName;
      if (fieldName == "Einzelpreis" || fieldName == "Einkaufspreis")
      {
        (column.ColumnEdit as RepositoryItemTextEdit).Mask.EditMask = $"c{MoneyNachkommastellenKommandoAttribute.PrecisionForMoney}";
      }
    }

    private void AutoGridColumnManager_AddedRepositoryItem_Umsatzsteuer(object sender, RepositoryInfoArgs e)
    {
      if (e.ForeignKey == "#Umsatzsteuer")
      {
        this.SetFormatForUmsatzsteuer(e);
      }
    }

    /// <summary>
    /// The lookup item must be a RepositoryItemSearchLookUpEdit, or the cast throws; an empty tax
    /// value then shows the prompt "&lt;automatisch&gt;".
    /// </summary>
    private RepositoryItemSearchLookUpEdit SetFormatForUmsatzsteuer(RepositoryInfoArgs e)
    {
      RepositoryItemSearchLookUpEdit repositoryItem = (RepositoryItemSearchLookUpEdit)e.Item;
      repositoryItem.NullValuePrompt = "<automatisch>";
      return repositoryItem;
    }

    private void InitDragAndDrop()
    {
      // One move controller is shared by the grid and the tree, so items dragged between them go
      // through the same logic; after each move the grid re-reads its rows.
      ArtikelMoveController moveController = this.IoC.Resolve<ArtikelMoveController>();
      moveController.ItemMoved += delegate(object sender, EventArgs e)
      {
        this.gridView1.RefreshData();
      };
      new GridDragNDropInitializer(this.gridView1, moveController);
      new TreeDragNDropInitializer(this.treeList1, moveController);
    }

    public override object Settings
    {
      get
      {
        // Wraps the base settings in a new object whose three string properties stay null.
        return new ArtikelstammSettings
        {
          Settings = base.Settings
        };
      }
      set
      {
        // Unwraps an ArtikelstammSettings and hands its inner Settings to the base; any other
        // value goes to the base as is. Feeding the getter's result back in therefore restores
        // exactly the base settings.
        if (value is ArtikelstammSettings artikelstammSettings)
        {
          this.settings = artikelstammSettings;
          base.Settings = this.settings.Settings;
        }
        else
        {
          base.Settings = value;
        }
      }
    }

    /// <summary>
    /// Every selected row must pass its policy and the delete right must be granted; one failure
    /// returns false. An empty selection skips the loop and returns true.
    /// </summary>
    private bool AreSelectedRowsDeletable()
    {
      foreach (int selectedRow in this.gridView1.GetSelectedRows())
      {
        IArtikel artikel = this.gridView1.GetRow(selectedRow) as IArtikel;
        if (!this.artikelPolicyManager.GetPolicyBy(artikel).IsDeletable(artikel) || !this.artikelstammRecht.Löschen.Erlaubt)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Refreshes the lookups for modules and revenue accounts, then re-reads the grid rows so their
    /// display names match.
    /// </summary>
    private void RefreshForeignNameColumns()
    {
      this.RefreshRepositoryItemFor("GBRechnungsmodul");
      this.RefreshRepositoryItemFor("GBErlöskonto");
      this.gridView1.RefreshData();
    }

    private void RefreshRepositoryItemFor(string tabellenName)
    {
      // Invalidates the table's lookup model and reloads, so each call does a full load; two calls
      // here mean two loads.
      this.autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.GetLoader(tabellenName).Model.Invalidate();
      this.autoGridColumnInitializer1.LoadData(false);
    }

    private void InitTreeItemContextMenu()
    {
      // Tree menu commands act on the focused node's item, read when the command runs.
      Func<object, object> getItem = (object _) => this.GetSelectedItem();
      new ToolStripMenuItemCommandInitializer(this.NeuToolStripMenuItem, this.controller.RechnungsmodulController.NewCommand, getItem);
      new ToolStripMenuItemCommandInitializer(this.UmbenennenToolStripMenuItem, this.controller.RechnungsmodulController.RenameCommand, getItem);
      new ToolStripMenuItemCommandInitializer(this.LöschenToolStripMenuItem, this.controller.RechnungsmodulController.DeleteCommand, getItem);
      new ToolStripMenuItemCommandInitializer(this.ImportierenToolStripMenuItem, this.controller.RechnungsmodulController.ImportCommand, getItem);
      new ToolStripMenuItemCommandInitializer(this.ExportierenToolStripMenuItem, this.controller.RechnungsmodulController.ExportCommand, getItem);
      // Item visibility also depends on the resolved resources and on the license module named
      // "koMaster".
      new ContextMenuItemVisibilityInitializer(this.contextMenuStripModule, GetSelectedItem, this.NeuToolStripMenuItem, this.UmbenennenToolStripMenuItem, this.LöschenToolStripMenuItem, this.ImportierenToolStripMenuItem, this.ExportierenToolStripMenuItem, IoC.Resolve<IResources>(), IoC.ResolveNamed<ILizenzModul>("koMaster"));
    }

    private ITreeItem GetSelectedItem()
    {
      // Null when no node is focused or its Tag is not an ITreeItem.
      return this.treeList1.FocusedNode?.Tag as ITreeItem;
    }

    private void InitBackgroundContextMenu()
    {
      // Enables each background item when the menu opens, using the module controller's checks.
      this.contextMenuStripBackground.Opening += delegate(object _, CancelEventArgs __)
      {
        this.NeuesLvToolStripMenuItem.Enabled = this.controller.RechnungsmodulController.CanNewLv();
        this.NeueArtikelgruppeToolStripMenuItem.Enabled = this.controller.RechnungsmodulController.CanNewArtikelgruppe();
        this.ImportiereRechnungsmodulToolStripMenuItem.Enabled = this.controller.RechnungsmodulController.CanImport();
      };
      // This local shadows the GetSelectedItem method and reads the tree controller's selection,
      // not the focused node.
      Func<object> GetSelectedItem = () => this.controller.TreeController.SelectedItem;
      this.NeuesLvToolStripMenuItem.Click += delegate(object _, EventArgs __)
      {
        // The selection has to move to the target root first, because the command reads it as its
        // parameter.
        this.controller.TreeController.SetSelectedItemToLeistungsverzeichnisse();
        this.controller.RechnungsmodulController.NewCommand.Execute(GetSelectedItem());
      };
      this.NeueArtikelgruppeToolStripMenuItem.Click += delegate(object _, EventArgs __)
      {
        this.controller.TreeController.SetSelectedItemToArtikelgruppen();
        this.controller.RechnungsmodulController.NewCommand.Execute(GetSelectedItem());
      };
      this.ImportiereRechnungsmodulToolStripMenuItem.Click += delegate(object _, EventArgs __)
      {
        this.controller.TreeController.SetSelectedItemToKostenordnungen();
        this.controller.RechnungsmodulController.ImportCommand.Execute(GetSelectedItem());
      };
    }

    /// <summary>
    /// Unsubscribes first so it runs only on the first load, then binds the account, booking type
    /// and down-payment account columns to the lookups for "#Konto", "#BuchungsartEnum" and
    /// "#Abschlagskonto". Those lookups are made read-only unless the user's rights allow editing
    /// them.
    /// </summary>
    private void controller_LoadedOnlyOnce(object sender, EventArgs e)
    {
      this.controller.ArtikelstammController.Loaded -= new EventHandler(this.controller_LoadedOnlyOnce);
      new TreeListRepositoryItemInitializer(this.treeList1, this.treeListColumnKonto, this.autoGridColumnInitializer1.AutoGridColumnManager, "#Konto");
      new TreeListRepositoryItemInitializer(this.treeList1, this.treeListColumnBuchungsart, this.autoGridColumnInitializer1.AutoGridColumnManager, "#BuchungsartEnum");
      new TreeListRepositoryItemInitializer(this.treeList1, this.treeListColumnAbschlagskonto, this.autoGridColumnInitializer1.AutoGridColumnManager, "#Abschlagskonto");
      new RepositoryItemReadonlyInitializer(this.autoGridColumnInitializer1.AutoGridColumnManager, "#Konto", !GEObüroMain.meineRechte.CanEditBuchungsartUndKonto);
      new RepositoryItemReadonlyInitializer(this.autoGridColumnInitializer1.AutoGridColumnManager, "#BuchungsartEnum", !GEObüroMain.meineRechte.CanEditBuchungsartUndKonto);
      new RepositoryItemReadonlyInitializer(this.autoGridColumnInitializer1.AutoGridColumnManager, "#Abschlagskonto", !GEObüroMain.meineRechte.CanEditAbschlagskonto);
    }

    public override bool HasChanges()
    {
      // The controller is null in design mode, which counts as no changes.
      if (this.controller.ArtikelstammController == null)
      {
        return false;
      }
      return this.controller.ArtikelstammController.HasChanges();
    }

    protected override CommandBuilder createCommandBuilder(OleDbDataAdapter da)
    {
      CommandBuilder commandBuilder = base.createCommandBuilder(da);
      // Leaves XmlDaten out of the commands built for the data adapter.
      commandBuilder.ColumnExceptions.Add("XmlDaten");
      return commandBuilder;
    }

    /// <summary>
    /// Does nothing; this control adds and deletes through its grid and tree instead of the base
    /// form flow.
    /// </summary>
    protected override void BeforeNeu(FormDetail f)
    {
    }

    protected override void Addnew()
    {
    }

    public override void OnLöschen()
    {
    }

    /// <summary>
    /// Reloads first, then selects the given article. Example: ElementId "42" selects the module
    /// holding article 42, then the article, and scrolls it to the top. A null argument, an empty
    /// id or "-1" clears the selection; a non-numeric id makes Convert.ToInt32 throw.
    /// </summary>
    public override void SetSelect(VELVORA.Core.Forms.Controls.SelectEventArgs e)
    {
      this.OnAktualisieren();
      if (e != null && !string.IsNullOrEmpty(e.ElementId) && e.ElementId != "-1")
      {
        int id = System.Convert.ToInt32(e.ElementId);
        this.controller.TreeController.SetModulByArtikel(id);
        this.controller.ArtikelstammController.Select(id);
        this.ShowFocusedRow();
      }
      else
      {
        this.controller.ArtikelstammController.Select(default(int?));
      }
    }

    /// <summary>
    /// Scrolls the focused row into view and then makes it the top visible row.
    /// </summary>
    private void ShowFocusedRow()
    {
      this.gridView1.MakeRowVisible(this.gridView1.FocusedRowHandle);
      this.gridView1.TopRowIndex = this.gridView1.GetVisibleIndex(this.gridView1.FocusedRowHandle);
    }

    public override void SaveChanges()
    {
      this.controller.ArtikelstammController.SaveCommand.Execute(null);
    }

    public override void OnAktualisieren()
    {
      try
      {
        // The wait view is hidden in finally, so a failed reload does not leave it open.
        WaitController.Show("Artikelstamm", "Laden...");
        this.controller.ReloadCommand.Execute(null);
      }
      finally
      {
        WaitController.Hide();
      }
    }

    /// <summary>
    /// For the column manager's IExecutor role: no field is executable, Execute does nothing, and
    /// double-click does not execute.
    /// </summary>
    public bool CanExecute(string fieldName)
    {
      return false;
    }

    public void Execute(string tableName, object id)
    {
    }

    public bool ExecuteOnDoubleClick => false;

    public DevExpress.XtraGrid.GridControl GridControl => this.gridControl1;

    public AutoGridColumnManager AutoGridColumnManager => this.autoGridColumnInitializer1.AutoGridColumnManager;

  }
}
