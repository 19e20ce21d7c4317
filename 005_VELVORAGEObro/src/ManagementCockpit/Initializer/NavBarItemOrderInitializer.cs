/*
 * Whenever the group's item links change while a dashboard is active, writes the navigation bar's
 * item order back to the AnsichtenController as DashboardOrder.
 */
using DevExpress.XtraNavBar;
using VELVORA.GEObüro.ManagementCockpit.Models;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;
using System.Collections.Generic;
using System.ComponentModel;

#endregion

internal class NavBarItemOrderInitializer
{
    private readonly AnsichtenController controller;
    private readonly NavBarGroup navBarGroup;

    public NavBarItemOrderInitializer(NavBarGroup navBarGroup, AnsichtenController controller)
    {
        this.navBarGroup = navBarGroup;
        this.controller = controller;
        this.navBarGroup.ItemLinks.CollectionChanged += Items_CollectionChanged;
    }

    private void Items_CollectionChanged(object sender, CollectionChangeEventArgs e)
    {
        if (controller.ActiveDashboard != null)
        {
            var guids = new List<Guid>();
            foreach (NavBarItemLink itemLink in navBarGroup.ItemLinks)
            {
                var dashboard = (IDashboard)itemLink.Item.Tag;
                // Every link's tag must be an IDashboard, and only persistent ones are kept: links
                // A (persistent), B (not persistent) and C (persistent) give the order A, C as
                // Guids.
                if (dashboard.IsPersistent()) guids.Add(dashboard.Guid);
            }

            controller.DashboardOrder = guids.ToArray();
        }
    }
}
