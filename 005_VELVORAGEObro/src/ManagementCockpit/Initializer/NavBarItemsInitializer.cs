/*
 * Keeps the navigation bar items in step with the AnsichtenController's dashboard list. Additions
 * add an item tagged with the dashboard, deletions remove an item, a reset clears all items, and
 * loading dashboards refreshes the active dashboard's caption. Each change runs between
 * BeginUpdate and EndUpdate, so the control redraws once.
 */
using DevExpress.XtraNavBar;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System.ComponentModel;
using System.Linq;

#endregion

internal class NavBarItemsInitializer
{
    private readonly AnsichtenController controller;
    private readonly NavBarControl navBarControl;
    private readonly NavBarGroup navBarGroup;

    public NavBarItemsInitializer(NavBarControl navBar, NavBarGroup navBarGroup, AnsichtenController controller)
    {
        this.controller = controller;
        navBarControl = navBar;
        this.navBarGroup = navBarGroup;
        controller.Dashboards.ListChanged += dashboards_ListChanged;
        controller.LoadedDashboards += (_, _) => { AktualisiereNavBarItem(); };
    }

    private void AktualisiereNavBarItem()
    {
        navBarControl.BeginUpdate();
        var item = navBarControl.Items.Cast<NavBarItem>()
            .FirstOrDefault(item => item.Tag == controller.ActiveDashboard);
        if (item != null) item.Caption = controller.ActiveDashboard.Name;
        navBarControl.EndUpdate();
    }

    private void dashboards_ListChanged(object sender, ListChangedEventArgs e)
    {
        // The sender must be a list of IDashboard, and e.NewIndex points at the added entry; other
        // change kinds, such as ItemChanged, are ignored.
        var dashboards = (System.Collections.Generic.IList<IDashboard>)sender;
        if (e.ListChangedType == ListChangedType.ItemAdded)
            AddDashboard(dashboards[e.NewIndex]);
        else if (e.ListChangedType == ListChangedType.ItemDeleted)
            RemoveDashboard();
        else if (e.ListChangedType == ListChangedType.Reset) Reset();
    }

    private void AddDashboard(IDashboard dashboard)
    {
        navBarControl.BeginUpdate();
        var item = navBarControl.Items.Add();
        item.Caption = dashboard.Name;
        item.LargeImage = Icons32.base_charts;
        item.SmallImage = Icons32.base_charts;
        item.Tag = dashboard;
        navBarGroup.ItemLinks.Add(item);
        navBarControl.EndUpdate();
    }

    private void RemoveDashboard()
    {
        navBarControl.BeginUpdate();
        // The removed item is the one behind the control's selected link, so the deleted dashboard
        // must be the selected one when the deletion is reported.
        var item = navBarControl.SelectedLink.Item;
        navBarControl.Items.Remove(item);
        navBarControl.EndUpdate();
    }

    private void Reset()
    {
        navBarControl.BeginUpdate();
        navBarControl.Items.Clear();
        navBarControl.EndUpdate();
    }
}
