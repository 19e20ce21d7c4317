/*
 * Tells the cockpit through read-only flags which dashboard actions are allowed. It also supplies
 * the dashboards and the management descriptions available in that scope.
 */
using System.Collections.Generic;
using VELVORA.GEObüro.ManagementCockpit;
using VELVORA.GEObüro.ManagementCockpit.Models;

namespace VELVORA.GEObüro.ManagementCockpit
{
    public interface IScope
    {
        bool AllowCustomDashboards { get; }

        bool AllowNewDashboard { get; }

        bool AllowEditDashboard { get; }

        bool AllowFile { get; }

        bool AllowEditDataSource { get; }

        IEnumerable<IDashboard> GetDashboards();

        IEnumerable<IManagementDescription> GetManagementDescriptions();
    }
}
