/*
 * Extension methods wrap various DevExpress and WinForms controls in settings items and register
 * them with a provider under a guid key. Items for grids, property grids and tree lists get a
 * predicate that reports whether the control already has data or structure. Pivot grids, grid
 * views, layout controls and bar managers get no such predicate. When the name is omitted it
 * defaults to the control's Name. Some overloads return the created item so callers can keep a
 * reference to it.
 */
using DevExpress.Utils.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using System;
using System.Collections;
using System.Windows.Forms;
using PopupContainerControl = DevExpress.XtraEditors.PopupContainerControl;


namespace VELVORA.Core.Forms.Settings;

public static class SettingItemExtensions
{
    public static Contracts.Settings.ISettingsItem Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
        GridControl gridControl, string guid, string? name = null)
    {
        if (name == null)
        {
            name = gridControl.Name;
        }
        // The predicate is passed as a delegate, so it reads the grid's state whenever the item
        // invokes it rather than at registration time.
        var settingsItem = new XtraSerializerSettingsItem(gridControl, name, null, () => ExistSettings(gridControl));
        settingItemProvider.AddSettingItem(guid, settingsItem);
        return settingsItem;
    }
    public static Contracts.Settings.ISettingsItem Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
       PropertyGridControl gridControl, string guid, string? name = null)
    {
        if (name == null)
        {
            name = gridControl.Name;
        }

        var settingsItem = new XtraSerializerSettingsItem(gridControl, name, null, () => ExistSettings(gridControl));
        settingItemProvider.AddSettingItem(guid, settingsItem);
        return settingsItem;
    }
    public static Contracts.Settings.ISettingsItem Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
       TreeList treeList, string guid, string? name = null)
    {
        if (name == null)
        {
            name = treeList.Name;
        }

        var settingsItem = new XtraSerializerSettingsItem(treeList, name, null, () => ExistSettings(treeList));
        settingItemProvider.AddSettingItem(guid, settingsItem);
        return settingsItem;
    }

    private static bool ExistSettings(TreeList treeList)
    {
        // A tree list counts as having settings when it is bound to data or has at least one
        // column.
        return ExistDataBinding(treeList) || ExistColumns(treeList);
    }

    private static bool ExistColumns(TreeList treeList)
    {
        return treeList.Columns.Count > 0;
    }

    private static bool ExistRows(PropertyGridControl propertyGridControl)
    {
        return propertyGridControl.VisibleRows.Count > 0;
    }


    private static bool ExistDataBinding(TreeList treeList)
    {
        var v = ExistListInBindingSource(treeList.DataSource);
        // For a BindingSource the answer depends on its inner source; for any other value, a
        // non-null DataSource counts as bound. Example: a BindingSource whose own DataSource is
        // null makes the helper return null, and the fallback then returns true because the
        // BindingSource itself is not null.
        return !v.HasValue ? treeList.DataSource != null : v.Value;
    }

    private static bool ExistSettings(PropertyGridControl propertyGridControl)
    {
        return ExistDataBinding(propertyGridControl) || ExistRows(propertyGridControl);
    }

    private static bool ExistSettings(GridControl gridControl)
    {
        return ExistDataBinding(gridControl) || ExistColumns(gridControl);
    }

    private static bool ExistColumns(GridControl gridControl)
    {
        // Only a GridView main view is inspected; any other view type reports no columns.
        return gridControl.MainView is GridView gridView && gridView.Columns.Count > 0;
    }
    private static bool ExistDataBinding(GridControl gridControl)
    {
        var v = ExistListInBindingSource(gridControl.DataSource);
        return !v.HasValue ? gridControl.DataSource != null : v.Value;
    }

    private static bool ExistDataBinding(PropertyGridControl propertyGridControl)
    {
        // For a property grid, being bound means a selected object is set.
        return propertyGridControl.SelectedObject != null;
    }


    /// <summary>
    /// Returns true when a BindingSource wraps an enumerable and false when it wraps a
    /// non-enumerable object. Returns null when the argument is not a BindingSource or its
    /// DataSource is null, which leaves the decision to the caller.
    /// </summary>
    private static bool? ExistListInBindingSource(object bindingSourceObject)
    {
        if (bindingSourceObject is BindingSource v && v.DataSource != null)
        {
            return v.DataSource is IEnumerable;
        }

        return null;
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, CheckEdit edit,
        string guid)
    {
        var repositoryItemGridLookUpEditSettingItem = new CheckEditSettingsItem(edit);
        settingItemProvider.AddSettingItem(guid, repositoryItemGridLookUpEditSettingItem);
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, TextEdit edit,
        string guid)
    {
        var repositoryItemGridLookUpEditSettingItem = new BaseEditSettingsItem(edit);
        settingItemProvider.AddSettingItem(guid, repositoryItemGridLookUpEditSettingItem);
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
        PivotGridControl pivotGridControl, string guid, string? name = null)
    {
        if (name == null)
        {
            name = pivotGridControl.Name;
        }

        var settingsItem = new XtraSerializerSettingsItem(pivotGridControl, name, null, null);
        settingItemProvider.AddSettingItem(guid, settingsItem);
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
        GridView gridView, string guid, string? name = null)
    {
        if (name == null)
        {
            name = gridView.Name;
        }

        var settingsItem = new XtraSerializerSettingsItem(gridView, name, null, null);
        settingItemProvider.AddSettingItem(guid, settingsItem);
    }

    public static Contracts.Settings.ISettingsItem Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, LayoutControl layoutControl,
        string guid, string? name = null)
    {
        if (name == null)
        {
            name = layoutControl.Name;
        }

        // The initializer is created and immediately discarded, so anything it does to the layout
        // control has to happen in its constructor or through handlers it attaches.
        var _ = new Initializer.LayoutAutoResetInitializer(layoutControl);

        var settingsItem = new XtraSerializerSettingsItem(layoutControl, name, null, null);
        settingItemProvider.AddSettingItem(guid, settingsItem);
        return settingsItem;
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, PopupContainerControl control,
        string guid, string? name = null)
    {
        if (name == null)
        {
            name = control.Name;
        }

        var settingsItem = new PopupContainerControlSettingsItem(control, name);
        settingItemProvider.AddSettingItem(guid, settingsItem);
    }

    /// <summary>
    /// Unlike the other overloads, a bar manager needs an explicit name, with no fallback to a
    /// control name.
    /// </summary>
    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider,
        BarManager barManager, string guid, string name)
    {
        var settingsItem = new XtraSerializerSettingsItem(barManager, name, null, null);
        settingItemProvider.AddSettingItem(guid, settingsItem);
    }

    public static GridControlBarSettingsInitializer Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, Bar bar, GridControl gridControl, string guid)
    {
        // No action is supplied, and the null-forgiving cast only satisfies the non-nullable
        // parameter type.
        var gridControlBarSettingInitializer =
            new GridControlBarSettingsInitializer(bar, gridControl, (null as Action<object>)!,
                () => ExistSettings(gridControl));
        settingItemProvider.AddSettingItem(guid, gridControlBarSettingInitializer);
        return gridControlBarSettingInitializer;
    }

    public static void Add(this Contracts.Settings.ISettingItemProvider settingItemProvider, Form form,
        string guid)
    {
        var settingsItem = new FormSettingsItem(form);
        settingItemProvider.AddSettingItem(guid, settingsItem);
    }

    public static void AddFormFromControl(this Contracts.Settings.ISettingItemProvider settingItemProvider, Control control, string guid)
    {
        // FindForm walks up the parent chain, so this needs the control to already sit on a form.
        var form = control.FindForm();
        settingItemProvider.Add(form, guid);
    }
}
