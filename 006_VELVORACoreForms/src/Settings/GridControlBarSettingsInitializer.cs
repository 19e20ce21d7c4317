/*
 * Builds a DevExpress bar for picking, adding, renaming, removing and persisting named layouts of
 * a grid control or another serializable control. The constructor creates the settings items and
 * passes them to a GridControlSettingsController. When the grid has more than one view, there is
 * one item per non-detail GridView; otherwise there is a single item. The class then follows the
 * controller's add, remove and rename events to keep bar buttons in step. The bar's items are
 * built lazily by FillBar, which is reached from RestoreSettings or from TryToCreateBarItems when
 * no lookup item exists yet. Selection flows both ways: button clicks and lookup edits set
 * Controller.SelectedItemName, and its PropertyChanged pushes the name back into the lookup and
 * recolors the buttons.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Ressource;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Settings
{
     /// <summary>
     /// Its own SaveSettings and RestoreSettings round-trip the whole view list, the selected name,
     /// the auto-save flag and the bar manager layout as one GridControlSettings object.
     /// </summary>
     public class GridControlBarSettingsInitializer : ISettingsItem
     {
          private ToolStripMenuItem toolStripItemAutoSave;
          private ToolStripSeparator toolStripItemSeparator;
          private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
          /// <summary>
          /// The lookup item's Id is forced to this value when the bar is filled and before saving;
          /// RestoreSettings then overwrites it with the saved Id.
          /// </summary>
          private const int StandardItemId = 1000;
          private Bar bar;
          private Control control;
          /// <summary>
          /// Created once, on the first FillBar, and reused on later fills; ExistBarItem treats its
          /// presence as "bar already filled".
          /// </summary>
          private BarEditItem repositoryItemGridLookUpEditBarItem;
          /// <summary>
          /// Serializes the bar manager under "BarSettings", so button positions and captions can
          /// be stored in the saved Tag and restored later.
          /// </summary>
          private XtraSerializerSettingsItem settingsBarItem;
          private ColorizeBarButtons colorizeBarButtons;

          public GridControlSettingsController Controller { get; private set; }

          public string Name
          {
               // For example, a control named "GBOrders" yields "Ansichten für Orders".
               get { return "Ansichten für " + GetSettingsName(); }
          }

          private string GetSettingsName()
          {
               var settingsName = control.Name;

               // The check ignores case, so "gbOrders" loses its prefix too; names without the
               // prefix are returned unchanged.
               if (settingsName.StartsWith("GB", StringComparison.OrdinalIgnoreCase))
               {
                    return settingsName.Substring(2);
               }

               return settingsName;
          }

          public string Control { get { return control.GetType().Name; } }
          public object Tag { get; set; }


          /// <summary>
          /// The grid serves as both the owning control and the serializer, and the
          /// DataSourceChanged subscription is added only after the chained constructor has built
          /// the controller.
          /// </summary>
          public GridControlBarSettingsInitializer(Bar bar, GridControl gridControl, Action<object> settingRestored = null, Func<bool> isInitialized = null)
               : this(bar, gridControl, settingRestored, gridControl, isInitialized)
          {
               gridControl.DataSourceChanged += GridControl_DataSourceChanged_ResetSettingsItem;
          }

          private void GridControl_DataSourceChanged_ResetSettingsItem(object sender, EventArgs e)
          {
               GridControl gridControl = (GridControl)sender;

               // The handler unsubscribes itself, so only the first data source assignment
               // re-applies the current selection; later changes are not handled.
               gridControl.DataSourceChanged -= GridControl_DataSourceChanged_ResetSettingsItem;

               Controller.ResetSelectedItemName(Controller.SelectedItemName);
          }

          /// <summary>
          /// Only the controller and the colorizer are set up here; no bar items exist until
          /// FillBar runs.
          /// </summary>
          public GridControlBarSettingsInitializer(Bar bar, Control control, Action<object> settingRestored, ISupportXtraSerializer serializer, Func<bool> isInitialized)
          {
               this.control = control;
               this.bar = bar;

               var settingsItems = CreateSettingsItems(settingRestored, serializer, isInitialized);
               settingsBarItem = new XtraSerializerSettingsItem(bar.Manager, "BarSettings");

               InitController(settingsItems, serializer);

               InitBar(bar);
               InitBarButtonColorization();
          }

          private ISettingsItem[] CreateSettingsItems(Action<object> settingRestored, ISupportXtraSerializer serializer, Func<bool> isInitialized)
          {
               // Per-view items are used only for a GridControl with more than one view; a
               // single-view grid or any other serializer gets one item named
               // "GridControlSettings".
               if (serializer is GridControl gridControl && gridControl.ViewCollection.Count > 1)
               {
                    return CreateSettingsItemsForViews(settingRestored, gridControl, isInitialized);
               }
               else
               {
                    return CreateSettingsItemsForGridControl(settingRestored, serializer, isInitialized);
               }
          }

          private ISettingsItem[] CreateSettingsItemsForGridControl(Action<object> settingRestored, ISupportXtraSerializer serializer, Func<bool> isInitialized)
          {
               var settingsItem = CreateSettingsItem(settingRestored, serializer, "GridControlSettings", isInitialized);
               return new ISettingsItem[] { settingsItem };
          }

          private ISettingsItem CreateSettingsItem(Action<object> settingRestored, ISupportXtraSerializer serializer, string name, Func<bool> isInitialized)
          {
               var item = new XtraSerializerSettingsItem(serializer, name, null, isInitialized);

               if (settingRestored != null)
               {
                    // The wrapper forwards only the sender and drops the event args.
                    item.Restored += (object o, EventArgs _) =>
                    {
                         settingRestored(o);
                    };
               }

               return item;
          }

          private ISettingsItem[] CreateSettingsItemsForViews(Action<object> settingRestored, GridControl gridControl, Func<bool> isInitialized)
          {
               var settingsItems = new List<ISettingsItem>();

               foreach (var view in gridControl.ViewCollection)
               {
                    // Detail views are skipped, and each remaining view's Name becomes its
                    // settings item name.
                    if (view is GridView gridView && gridView.IsDetailView == false)
                    {
                         var settingsItem = CreateSettingsItem(settingRestored, gridView, gridView.Name, isInitialized);
                         settingsItems.Add(settingsItem);
                    }
               }

               return settingsItems.ToArray();
          }

          private void InitController(ISettingsItem[] settingsItems, ISupportXtraSerializer serializer)
          {
               var userCommunicator = CoreFactory.CreateUserCommunicator(null);

               Controller = new GridControlSettingsController(settingsItems, userCommunicator);

               Controller.ItemAdded += Controller_ItemAdded;
               Controller.ItemRemoved += Controller_ItemRemoved;
               Controller.ItemRenamed += Controller_ItemRenamed;

               // BeginUpdate and EndUpdate are paired across the two controller events, so a
               // RestoringSettings without a matching RestoredSettings would leave the grid in
               // update mode.
               if (serializer is GridControl gridControl)
               {
                    Controller.RestoringSettings += ansichtName =>
                    {
                         PrepareForNewColumnsToRestore(ansichtName, gridControl);
                         gridControl.BeginUpdate();
                    };

                    Controller.RestoredSettings += _ =>
                    {
                         gridControl.EndUpdate();
                    };
               }
          }

          /// <summary>
          /// Unlike CreateSettingsItemsForViews, this walks every GridView in Views, including
          /// detail views. AddNewColumns keeps columns that are missing from the saved layout. For
          /// the standard view all columns are shown; for any other view all are hidden first, so
          /// only columns the restored layout makes visible end up shown.
          /// </summary>
          private void PrepareForNewColumnsToRestore(GridControlSettings<string> ansichtName, GridControl gridControl)
          {
               var isStandard = GridControlSettingsController.IsStandard(ansichtName.Name);
               foreach (var view in gridControl.Views)
               {
                    if (view is GridView gridView)
                    {
                         gridView.OptionsLayout.Columns.AddNewColumns = true;
                         ShowOrHideAllColumnsToRestoreBringsThemBack(gridView, isStandard);
                    }
               }
          }

          private void ShowOrHideAllColumnsToRestoreBringsThemBack(GridView gridView, bool show)
          {
               // EndUpdate sits in finally so the view is not left locked if setting Visible
               // throws partway through.
               try
               {
                    gridView.BeginUpdate();

                    foreach (GridColumn row in gridView.Columns)
                    {
                         row.Visible = show;
                    }
               }
               finally
               {
                    gridView.EndUpdate();
               }
          }

          private void Controller_ItemRenamed(string oldName, string newName)
          {
               RenameBarItems(oldName, newName);
          }

          private void Controller_ItemRemoved(GridControlSettings<string> obj)
          {
               RemoveItem(obj);
          }

          private void Controller_ItemAdded(GridControlSettings<string> obj)
          {
               AddBarButtonItemFor(obj);
          }

          private void InitBar(Bar bar)
          {
               // This only configures the manager; the bar's items are added later by FillBar.
               ConfigureStandaloneBarDockControl.Configure(bar.Manager);
          }

          /// <summary>
          /// Calling this again rebuilds all buttons from scratch while reusing the same lookup
          /// item, all inside one manager update bracketed by try/finally.
          /// </summary>
          private void FillBar()
          {
               try
               {
                    bar.Manager.BeginUpdate();

                    // Clearing removes every existing bar item, including old view buttons, which
                    // is why the lookup item is added back right after.
                    bar.Manager.Items.Clear();

                    if (repositoryItemGridLookUpEditBarItem == null)
                    {
                         repositoryItemGridLookUpEditBarItem = CreateRepositoryItemGridLookUpEditBarItem();
                    }

                    repositoryItemGridLookUpEditBarItem.Id = StandardItemId;
                    bar.AddItem(repositoryItemGridLookUpEditBarItem);

                    // Runs before the buttons are created so the standard entry is in
                    // Controller.Items when CreateBarButtonItemsFor walks them.
                    Controller.AddOrUpdateStandardSettings();

                    CreateBarButtonItemsFor(Controller.Items);

                    // The selection is posted through BeginInvoke, so it is applied only after
                    // FillBar has returned.
                    SelectStandardItemInCombobox();

                    // Records the freshly built layout as the state the bar returns to on reset.
                    bar.SetCurrentStateAsDefault();
               }
               finally
               {
                    bar.Manager.EndUpdate();
               }
          }

          /// <summary>
          /// The repository item must be assigned first because the binding and the buttons are
          /// attached to it. Assigning it also reads Controller.Items, so the controller must
          /// already exist.
          /// </summary>
          private BarEditItem CreateRepositoryItemGridLookUpEditBarItem()
          {
               var item = CreateBarItem();
               var repo = AssignRepositoryItemGridLookUpEditTo(item);

               AddBindingControllerTo(repo);
               AddEditButtonsTo(repo);

               return item;
          }

          private BarEditItem CreateBarItem()
          {
               return new BarEditItem
               {
                    Id = StandardItemId,
               };
          }

          /// <summary>
          /// Buttons are matched to commands by Kind, and Plus and Glyph differ. A click on the
          /// plus button runs AddItemCommand, and a click on the glyph button runs
          /// ShowOptionsCommand.
          /// </summary>
          private void InitEditButtons(RepositoryItemGridLookUpEdit repositorItem)
          {
               var buttonAdd = new EditorButton(ButtonPredefines.Plus)
               {
                    ToolTip = "Neu hinzufügen",
               };

               var buttonSettings = new EditorButton(ButtonPredefines.Glyph);

               repositorItem.Buttons.Add(buttonAdd);
               repositorItem.Buttons.Add(buttonSettings);

               Func<EditorButton, EditorButton, bool> kindCompare = (button1, button2) =>
               {
                    return button1.Kind == button2.Kind;
               };

               new EditorButtonCommandInitializer(repositorItem, buttonAdd, Controller.AddItemCommand, null, kindCompare);
               new EditorButtonCommandInitializer(repositorItem, buttonSettings, Controller.ShowOptionsCommand, null, kindCompare);
          }

          /// <summary>
          /// Every call builds new menu items and replaces the old ones; the -=/+= pair keeps the
          /// Opening handler from being attached twice.
          /// </summary>
          private void InitContextMenu()
          {
               toolStripItemAutoSave = new ToolStripMenuItem("Automatisch speichern");
               toolStripItemAutoSave.AddCommand(Controller.AutoSaveSettingsCommand);

               toolStripItemSeparator = new ToolStripSeparator();

               ToolStripItem[] items =
               {
                    new ToolStripMenuItem("Löschen", Icons16.Delete_Red_16x16).AddCommand(Controller.RemoveCommand),
                    new ToolStripMenuItem("Umbenennen", Icons16.Rename_16x16).AddCommand(Controller.EditCommand),
                    new ToolStripMenuItem("Speichern", Icons16.Save_16x16).AddCommand(Controller.SaveSettingsCommand),
                    new ToolStripMenuItem("Exportieren", Icons16.Datenbank_Export_16x16).AddCommand(Controller.ExportSettingsCommand),
                    new ToolStripMenuItem("Importieren", Icons16.Datenbank_Import_16x16).AddCommand(Controller.ImportSettingsCommand),
                    toolStripItemSeparator,
                    toolStripItemAutoSave,
               };

               contextMenu.Items.Clear();
               contextMenu.Items.AddRange(items);

               contextMenu.Opening -= RefreshCommands;
               contextMenu.Opening += RefreshCommands;
          }

          /// <summary>
          /// Raising CanExecuteChanged first gives the command bindings a chance to update the
          /// items before the visibility checks read Available. If nothing is available, the menu
          /// is cancelled and does not open.
          /// </summary>
          private void RefreshCommands(object sender, CancelEventArgs e)
          {
               Controller.RemoveCommand.RaiseCanExecuteChanged();
               Controller.EditCommand.RaiseCanExecuteChanged();
               Controller.SaveSettingsCommand.RaiseCanExecuteChanged();
               Controller.ExportSettingsCommand.RaiseCanExecuteChanged();
               Controller.ImportSettingsCommand.RaiseCanExecuteChanged();
               Controller.AutoSaveSettingsCommand.RaiseCanExecuteChanged();

               toolStripItemAutoSave.Checked = Controller.AutoSave;

               var items = contextMenu.Items.Cast<ToolStripItem>();

               toolStripItemSeparator.Visible = IsSeperatorVisible(items);

               bool itemsVisible = AreItemsVisible(items);

               e.Cancel = !itemsVisible;
          }

          /// <summary>
          /// Example: with Delete and Save available plus auto-save, the count is 2 and the
          /// separator shows. With only auto-save available, the count is 0 and it is hidden.
          /// </summary>
          private bool IsSeperatorVisible(IEnumerable<ToolStripItem> query)
          {
               if (toolStripItemAutoSave.Available == false)
               {
                    return false;
               }

               int countVisibleItems = query.Count(item => item.Available &&
                                                           !(item is ToolStripSeparator) &&
                                                           item != toolStripItemAutoSave);

               return countVisibleItems > 0;
          }

          private bool AreItemsVisible(IEnumerable<ToolStripItem> query)
          {
               // The separator is counted here too. It is only visible when other items are, so it
               // never alone keeps the menu open.
               int countVisibleItems = query.Count(item => item.Available);
               return countVisibleItems > 0;
          }

          /// <summary>
          /// DisplayMember and ValueMember are both Name, so EditValue is the view name string. The
          /// data source is the controller's BindingList, so added or removed entries appear in the
          /// popup. After the columns are populated from the entry properties, every column except
          /// Name is removed, which leaves Columns[0] as the Name column that gets sorted
          /// ascending.
          /// </summary>
          private RepositoryItemGridLookUpEdit AssignRepositoryItemGridLookUpEditTo(BarEditItem item)
          {
               var columnName = nameof(GridControlSettings<string>.Name);
               var repositorItem = CreateRepositoryItemGridLookUpEdit(columnName);

               item.Edit = repositorItem;
               item.EditWidth = 200;

               repositorItem.DataSource = Controller.Items;

               repositorItem.PopulateViewColumns();
               RemoveColumnFromGridLookupEdit(columnName, repositorItem);

               repositorItem.View.Columns[0].SortOrder = ColumnSortOrder.Ascending;

               return repositorItem;
          }

          private void AddBindingControllerTo(RepositoryItemGridLookUpEdit repositorItem)
          {
               repositorItem.EditValueChanged -= RepositorItem_EditValueChanged_BindToController;
               repositorItem.EditValueChanged += RepositorItem_EditValueChanged_BindToController;

               // The handler is attached through the interface, and -=/+= prevents a second
               // subscription if this runs again.
               INotifyPropertyChanged controller = Controller;
               controller.PropertyChanged -= Notify_PropertyChanged_For_Binding;
               controller.PropertyChanged += Notify_PropertyChanged_For_Binding;
          }

          /// <summary>
          /// Removing shifts the next column into index i, so i only advances past a kept column.
          /// Example: [Id, Name, Data] becomes [Name, Data] after Id is removed; Name is kept at
          /// i=0, then Data is removed at i=1, leaving [Name].
          /// </summary>
          private void RemoveColumnFromGridLookupEdit(string columnName, RepositoryItemGridLookUpEdit repositorItem)
          {
               int i = 0;
               while (repositorItem.View.Columns.Count > i)
               {
                    if (repositorItem.View.Columns[i].FieldName == columnName)
                    {
                         i++;
                         continue;
                    }

                    repositorItem.View.Columns.RemoveAt(i);
               }
          }

          private RepositoryItemGridLookUpEdit CreateRepositoryItemGridLookUpEdit(string columnName)
          {
               var repositorItem = new RepositoryItemGridLookUpEdit();
               repositorItem.DisplayMember = columnName;
               repositorItem.ValueMember = columnName;
               repositorItem.BestFitMode = BestFitMode.BestFitResizePopup;
               // The editor does not accept null input, so the user cannot clear the selected view
               // name to null.
               repositorItem.AllowNullInput = DefaultBoolean.False;

               // The initializer is created only for its effect on the repository item; the
               // instance is not kept.
               new RepositoryItemGridLookUpPopUpWithBestFitInitializer(repositorItem);

               return repositorItem;
          }

          /// <summary>
          /// Requires the controller, whose commands the buttons bind to. The controller's
          /// ShowOptions event opens the context menu next to the editor.
          /// </summary>
          private void AddEditButtonsTo(RepositoryItemGridLookUpEdit repositorItem)
          {
               InitEditButtons(repositorItem);
               InitContextMenu();

               repositorItem.ContextMenuStrip = contextMenu;

               Controller.ShowOptions -= ShowOptions;
               Controller.ShowOptions += ShowOptions;
          }

          /// <summary>
          /// Buttons are found by Tag because a restored bar layout may carry a custom caption. The
          /// caption is renamed only if it still equals the old name, while the Tag is always
          /// updated so click and remove lookups keep working. ToList materializes the matches
          /// before the loop changes the Tag the query filters on.
          /// </summary>
          private void RenameBarItems(string oldName, string newName)
          {
               var query = from it in bar.Manager.Items.OfType<BarItem>()
                           where oldName.Equals(it.Tag)
                           select it;

               foreach (var it in query.ToList())
               {
                    it.Tag = newName;

                    if (it.Caption == oldName)
                    {
                         it.Caption = newName;
                    }
               }
          }

          /// <summary>
          /// The sender must be a LookUpEditBase; the menu opens at its top-right corner, x = edit
          /// width and y = 0.
          /// </summary>
          private void ShowOptions(object sender)
          {
               LookUpEditBase edit = (LookUpEditBase)sender;
               int width = edit.Width;

               contextMenu.Show(edit, new Point(width, 0));
          }

          private void CreateBarButtonItemsFor(BindingList<GridControlSettings<string>> items)
          {
               foreach (var item in items)
               {
                    AddBarButtonItemFor(item);
               }
          }

          /// <summary>
          /// The standard entry goes in front of the first existing button, making it the leftmost
          /// button; if no button exists yet, or for any other entry, the item is appended.
          /// Example: [lookup, A, B] becomes [lookup, Standard, A, B].
          /// </summary>
          private void AddBarButtonItemFor(GridControlSettings<string> settings)
          {
               var item = CreateBarButtonItem(settings);

               bool isStandard = GridControlSettingsController.IsStandard(settings.Name);
               var left = bar.ItemLinks.FirstOrDefault(i => i.Item is BarButtonItem);

               if (isStandard && left != null)
               {
                    bar.InsertItem(left, item);
               }
               else
               {
                    bar.AddItem(item);
               }
          }

          private BarButtonItem CreateBarButtonItem(GridControlSettings<string> obj)
          {
               // The Tag holds the view name used by click, rename and remove. The Id comes from
               // the settings entry; DevExpress bar layouts identify items by Id.
               var item = new BarButtonItem(bar.Manager, obj.Name);
               item.ItemClick += Button_ItemClick;
               item.Tag = obj.Name;
               item.Id = obj.Id;

               return item;
          }

          /// <summary>
          /// The data must be the object type that SaveSettings returns, or the cast throws. Items
          /// and auto-save are set before FillBar so the buttons are built from them. The saved Id
          /// and the bar layout are applied next, and the selection comes last.
          /// </summary>
          public void RestoreSettings(object data)
          {
               var settings = (GridControlSettings<GridControlSettings<string>[]>)data;

               Controller.SetSettingItems(settings.Data);
               Controller.AutoSave = settings.AutoSave;

               FillBar();

               // FillBar has just set the standard Id; the saved value replaces it before the bar
               // layout is restored. Data produced by SaveSettings always carries StandardItemId
               // here.
               repositoryItemGridLookUpEditBarItem.Id = settings.Id;

               RestoreButtonPositionenAndCaption(settings);

               Controller.ResetSelectedItemName(settings.Name);
          }

          private void RestoreButtonPositionenAndCaption(GridControlSettings<GridControlSettings<string>[]> settings)
          {
               settingsBarItem.RestoreSettings(settings.Tag);
          }

          /// <summary>
          /// Public entry point that fills the bar only if it has never been filled.
          /// </summary>
          public void TryToCreateBarItems()
          {
               if (ExistBarItem() == false)
               {
                    FillBar();
               }
          }

          public object SaveSettings()
          {
               // The bar must exist because its lookup item Id and layout are read below.
               // AutoSaveSettings runs before Controller.Items is copied into the result.
               TryToCreateBarItems();
               Controller.AutoSaveSettings();

               repositoryItemGridLookUpEditBarItem.Id = StandardItemId;

               var settings = new GridControlSettings<GridControlSettings<string>[]>
               {
                    Id = repositoryItemGridLookUpEditBarItem.Id,
                    Name = Controller.SelectedItemName,
                    Data = Controller.Items.ToArray(),
                    Tag = settingsBarItem.SaveSettings(),
                    AutoSave = Controller.AutoSave
               };

               return settings;
          }

          private bool ExistBarItem()
          {
               return repositoryItemGridLookUpEditBarItem != null;
          }

          /// <summary>
          /// Only the first bar item whose Tag equals the name is removed. The lookup item's Tag is
          /// never set here, so it does not match.
          /// </summary>
          private void RemoveItem(GridControlSettings<string> obj)
          {
               var item = (from it in bar.Manager.Items.OfType<BarItem>()
                           where obj.Name.Equals(it.Tag)
                           select it).FirstOrDefault();

               if (item != null)
               {
                    bar.Manager.Items.Remove(item);
               }
          }

          private void Button_ItemClick(object sender, ItemClickEventArgs e)
          {
               // Every button created by CreateBarButtonItem has its name as a string Tag. Setting
               // SelectedItemName raises PropertyChanged, which updates the lookup and the colors.
               var tag = (string)e.Item.Tag;
               Controller.SelectedItemName = tag;
          }

          private void Notify_PropertyChanged_For_Binding(object sender, PropertyChangedEventArgs e)
          {
               // Only changes to SelectedItemName are acted on; other controller properties are
               // ignored.
               if (e.PropertyName == nameof(GridControlSettingsController.SelectedItemName))
               {
                    SelectStandardItemInCombobox();
                    RecolorizeBarButtons();
               }
          }

          private void RecolorizeBarButtons()
          {
               // Posted to the control's message queue, so recoloring runs after the current
               // change has finished; the control needs a handle for BeginInvoke.
               control.BeginInvoke(new Action(colorizeBarButtons.Recolor));
          }

          private void InitBarButtonColorization()
          {
               colorizeBarButtons = new ColorizeBarButtons(bar.Manager, IsSelectedItem);
          }

          /// <summary>
          /// Matching is by caption, so a button whose caption differs from its view name is never
          /// shown as selected.
          /// </summary>
          private bool IsSelectedItem(BarItem item)
          {
               return item.Caption.Equals(Controller.SelectedItemName);
          }

          private void SelectStandardItemInCombobox()
          {
               // Requires the lookup item to exist, so this can only run after FillBar has created
               // it.
               BeginInvoke(new Action(() =>
               {
                    repositoryItemGridLookUpEditBarItem.EditValue = Controller.SelectedItemName;
               }));
          }

          private void BeginInvoke(Action action)
          {
               repositoryItemGridLookUpEditBarItem.Manager.Form.BeginInvoke(action);
          }


          private void RepositorItem_EditValueChanged_BindToController(object sender, EventArgs e)
          {
               var editor = (GridLookUpEdit)sender;
               // The cast works because ValueMember is the Name column; a null EditValue yields a
               // null name.
               var selectedItemName = (string)editor.EditValue;

               Controller.SelectedItemName = selectedItemName;
          }

          public bool CanSaveSettings()
          {
               // Saving is allowed only while the control is visible.
               return control.Visible;
          }
     }
}
