using System;
using VELVORA.GEObüro.ManagementCockpit.Models;

namespace VELVORA.GEObüro.ManagementCockpit
{
    /// <summary>
    /// Names the dashboard that an event of the views concerns.
    /// </summary>
    public class DashboardEventArgs : EventArgs
    {
        public DashboardEventArgs(IDashboard dashboard)
        {
            Dashboard = dashboard;
        }

        public IDashboard Dashboard { get; }
    }
}
