/*
 * Hosts a DevExpress dashboard viewer next to a navigation pane listing dashboards, and wires both
 * to an AnsichtenController supplied through Init. Init builds a series of initializer objects
 * whose instances are discarded, so their wiring must happen in their constructors. The nav bar
 * selection sets the controller's active dashboard, and context-menu items and a cloned execute
 * button run the controller's commands. Printing support from IDruckManagement is passed on to the
 * temp directory, document repository and print manager.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit.Initializer;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Initializer;

using static VELVORA.Ressource.Icons16;
using static VELVORA.Ressource.Icons32;

namespace VELVORA.GEObüro.ManagementCockpit.Forms
{
    public partial class Ansichten : UserControl, IDruckManagement
    {
        /// <summary>
        /// Both fields stay null until Init runs, so nothing that reads them may run earlier.
        /// </summary>
        private AnsichtenController ansichtenController;
        private AnsichtenDrillSourceCaptionStorage drillSourceCaptionStorage;

        public DevExpress.DashboardWin.DashboardViewer DashboardViewer => dashboardViewer1;

        public Ansichten()
        {
            InitializeComponent();
        }

        public void Init(AnsichtenController controller)
        {
            ansichtenController = controller;
            // One caption storage is created per Init and shared by every button that
            // CloneExecuteButton produces.
            drillSourceCaptionStorage = new AnsichtenDrillSourceCaptionStorage(controller);

            _ = new DashboardDataSources(DashboardViewer,
                    () => ansichtenController.Scope.GetManagementDescriptions());

            _ = new NavBarItemsInitializer(navBarControl1, navBarGroup1, ansichtenController);
            _ = new NavBarItemOrderInitializer(navBarGroup1, ansichtenController);

            _ = new DashboardViewerLoadingInitializer(dashboardViewer1, ansichtenController);

            // The factory is passed as a delegate, so a cloned button can be requested after Init
            // has set the controller.
            _ = new DashboardItemButtonInitializer(dashboardViewer1.Controls[0], CloneExecuteButton);

            contextMenuStrip1.Opening += (sender, e) =>
            {
                // The |= keeps a cancel already set by another handler and adds one whenever
                // custom dashboards are not allowed.
                e.Cancel |= !ansichtenController.Scope.AllowCustomDashboards;
            };

            _ = new MenuItemCommandInitializer(neuToolStripMenuItem, ansichtenController.NewCommand);
            _ = new MenuItemCommandInitializer(ändernToolStripMenuItem, ansichtenController.EditCommand);
            _ = new MenuItemCommandInitializer(löschenToolStripMenuItem, ansichtenController.RemoveCommand);

            _ = new MenuItemCommandInitializer(nameÄndernToolStripMenuItem, ansichtenController.EditNameCommand);

            _ = new MenuItemCommandInitializer(allesZurücksetzenToolStripMenuItem, ansichtenController.ResetCommand);
            _ = new MenuItemCommandInitializer(zurücksetzenToolStripMenuItem, ansichtenController.ResetDashboardCommand);

            _ = new NavBarActiveDashboardInitializer(ansichtenController, navBarGroup1);

            navBarControl1.LinkSelectionMode = DevExpress.XtraNavBar.LinkSelectionModeType.OneInGroupAndAllowAutoSelect;

            navBarControl1.LinkClicked += (sender, e) =>
            {
                // Each link's item Tag must hold an IDashboard, otherwise the cast throws.
                ansichtenController.ActiveDashboard = (IDashboard)e.Link.Item.Tag;
            };

            ansichtenController.DashboardNameChanged += (sender, e) =>
            {
                // This renames the selected link, so it relies on the renamed dashboard being the
                // one currently selected.
                navBarControl1.SelectedLink.Item.Caption = e.Dashboard.Name;
            };

            // FindForm returns null while the control is not yet placed on a form, so Init should
            // run after parenting.
            _ = new DesignerInitializer(ansichtenController, FindForm());
        }

        private DevExpress.XtraEditors.SimpleButton CloneExecuteButton()
        {
            // The designer button only serves as a template, and each clone starts hidden.
            var button = new DevExpress.XtraEditors.SimpleButton()
            {
                Anchor = buttonExecute.Anchor,
                Image = buttonExecute.Image,
                ImageLocation = buttonExecute.ImageLocation,
                Location = buttonExecute.Location,
                Size = buttonExecute.Size,
                Text = buttonExecute.Text,
                Visible = false
            };

            _ = new ManagementDescriptionButtonInitializer(ansichtenController, drillSourceCaptionStorage, button);
            _ = new ButtonCommandInitializer(button, ansichtenController.ExecutorCommand);

            ansichtenController.ExecutorCommand.EnabledChanged += (sender, e) =>
            {
                // Visibility follows the command, so the button shows only while execution is
                // enabled.
                button.Visible = ansichtenController.ExecutorCommand.Enabled;
            };

            return button;
        }

        #region DruckManagement

        /// <summary>
        /// Print output goes to the application's temporary directory.
        /// </summary>
        public string DruckPfad => GEObüroMain.TempVerzeichnis;

        /// <summary>
        /// Registers a new document under name and extension and returns the id the repository
        /// assigns.
        /// </summary>
        public int GetDokumentId(string name, string extension) => DokumentenManagement.Instance.DokumentRepository.Add(name, extension);

        public void AddDruckAuftrag(int id) => DruckManager.Instance.AddDruckAuftrag(id);

        #endregion
    }
}
