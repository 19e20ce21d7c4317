using System;
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.ManagementCockpit
{
    /// <summary>
    /// Joins the overview page and the dashboard views of the cockpit: which of the two is shown,
    /// the dashboard order that the settings keep, and the commands of the dashboard views.
    /// </summary>
    public class ManagementCockpitController : IPrintingController
    {
        public enum View
        {
            Übersicht,
            Ansichten
        }

        public class ActiveViewChangedEventArgs : EventArgs
        {
            public ActiveViewChangedEventArgs(View activeView)
            {
                ActiveView = activeView;
            }

            public View ActiveView { get; }
        }

        private readonly ÜbersichtController übersichtController;
        private readonly AnsichtenController ansichtenController;
        private View activeView;

        public ManagementCockpitController(ÜbersichtController übersichtController, AnsichtenController ansichtenController)
        {
            this.übersichtController = übersichtController;
            this.ansichtenController = ansichtenController;
        }

        public event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged;

        public View ActiveView
        {
            get => activeView;
            set
            {
                if (activeView == value)
                    return;
                activeView = value;
                ActiveViewChanged?.Invoke(this, new ActiveViewChangedEventArgs(value));
            }
        }

        public Guid[] DashboardOrder
        {
            get => ansichtenController.DashboardOrder;
            set => ansichtenController.DashboardOrder = value;
        }

        public DefaultCommand NewCommand => ansichtenController.NewCommand;

        public DefaultCommand RemoveCommand => ansichtenController.RemoveCommand;

        public DefaultCommand SaveCommand => ansichtenController.SaveCommand;

        /// <summary>
        /// Printing and its preview act on the view shown: the overview page or the dashboard.
        /// </summary>
        public DefaultCommand PrintCommand => ActivePrintingController.PrintCommand;

        public DefaultCommand ShowPrintPreviewCommand => ActivePrintingController.ShowPrintPreviewCommand;

        private IPrintingController ActivePrintingController =>
            activeView == View.Übersicht ? übersichtController : ansichtenController;

        /// <summary>
        /// Loads the figures of the overview and the list of dashboards.
        /// </summary>
        public void LoadData()
        {
            übersichtController.Load();
            ansichtenController.LoadDashboards();
        }
    }
}
