/*
 * Loads the controller's active dashboard into the viewer whenever the active dashboard changes,
 * reading its XML from a stream that is disposed after loading, then reloads the data. When the
 * active dashboard becomes null, the viewer keeps showing what it had.
 */
using DevExpress.DashboardWin;
using System;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DashboardViewerLoadingInitializer
    {
        private readonly AnsichtenController controller;
        private readonly DashboardViewer viewer;

        public DashboardViewerLoadingInitializer(DashboardViewer viewer, AnsichtenController controller)
        {
            this.viewer = viewer;
            this.controller = controller;
            this.controller.ActiveDashboardChanged += controller_InitializeDashboard;
        }
        void controller_InitializeDashboard(object sender, EventArgs e)
        {
            if (controller.ActiveDashboard == null)
                return;
            using (var stream = controller.GetXml())
            {
                viewer.LoadDashboard(stream);
                viewer.ReloadData();
            }
        }
    }
}
