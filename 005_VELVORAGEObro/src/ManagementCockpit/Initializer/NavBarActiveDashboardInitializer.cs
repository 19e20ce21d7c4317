/*
 * Mirrors the AnsichtenController's active dashboard into the navigation bar group by selecting
 * the link whose item tag is that dashboard.
 */
using DevExpress.XtraNavBar;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer;

#region

using System;

#endregion

internal class NavBarActiveDashboardInitializer
{
    private readonly AnsichtenController controller;
    private readonly NavBarGroup navBarGroup;

    public NavBarActiveDashboardInitializer(AnsichtenController controller, NavBarGroup navBarGroup)
    {
        this.navBarGroup = navBarGroup;
        this.controller = controller;
        this.controller.ActiveDashboardChanged += controller_ActiveDashboardChanged;
    }

    private void controller_ActiveDashboardChanged(object sender, EventArgs e)
    {
        // Nothing happens for a null dashboard or when the selected link already shows it.
        // Otherwise the first link whose tag Equals the dashboard is selected, and the selection
        // stays as it is if no link matches.
        if (controller.ActiveDashboard != null)
            if (navBarGroup.SelectedLink == null ||
                !navBarGroup.SelectedLink.Item.Tag.Equals(controller.ActiveDashboard))
                foreach (NavBarItemLink link in navBarGroup.ItemLinks)
                    if (link.Item.Tag.Equals(controller.ActiveDashboard))
                    {
                        navBarGroup.SelectedLink = link;
                        break;
                    }
    }
}
