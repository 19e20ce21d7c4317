/*
 * Hosts a DevExpress dashboard designer that loads a layout from the controller when the form
 * first loads and hands it back to the controller as XML text when the form closes. The
 * controller's scope decides whether the file ribbon group and the data source page are visible,
 * and it supplies the management descriptions used for the designer's data sources. Both the
 * designer's saving event and the closing path replace each SQL data source's connection
 * parameters with a default-constructed CustomStringConnectionParameters, so no connection data is
 * written into the layout.
 */
using System;
using System.Windows.Forms;

using DevExpress.DashboardCommon;
using DevExpress.DashboardWin;
using System.IO;
using VELVORA.GEObüro.ManagementCockpit.Initializer;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.ConnectionParameters;

namespace VELVORA.GEObüro.ManagementCockpit.Forms {
    public partial class DashboardEdit : XtraForm {

        public DashboardEdit(DashboardEditorController controller) {
            InitializeComponent();

            dashboardDesigner1.ActionOnClose = DevExpress.DashboardWin.DashboardActionOnClose.ClearDashboard;
            dashboardDesigner1.DashboardSaving += DashboardDesigner1_DashboardSaving_RemoveConnectionData;

            this.controller = controller;

            fileRibbonPageGroup1.Visible = controller.Scope.AllowFile;
            dataSourceRibbonPage1.Visible = controller.Scope.AllowEditDataSource;
            ribbonControl1.AllowCustomization = false;

            // The instance is discarded, so this relies only on its constructor's side effects;
            // the lambda asks the scope for descriptions each time it is invoked rather than once
            // here.
            _ = new DashboardDataSources(dashboardDesigner1, () => controller.Scope.GetManagementDescriptions());

            Load += this.DashboardEdit_Load_LoadDashboard;
        }

        private void DashboardEdit_Load_LoadDashboard(object sender, EventArgs e) {
            // Unsubscribing first ensures the dashboard is loaded only once, even if Load were
            // raised again.
            Load -= this.DashboardEdit_Load_LoadDashboard;
            LoadDashboard();
        }

        private void DashboardDesigner1_DashboardSaving_RemoveConnectionData(object sender, DevExpress.DashboardWin.DashboardSavingEventArgs e) {
            // entferne ConnectionParameters, die MySqlDataSource ist nur ein "DashboardSqlDataSorce with DataProvider"
            RemoveConnectionData(e.Dashboard);
        }

        private static void RemoveConnectionData(Dashboard dashboard) {
            foreach (var dataSource in dashboard.DataSources) {
                if (dataSource is DashboardSqlDataSource sqlDataSource) {
                    sqlDataSource.ConnectionParameters = new CustomStringConnectionParameters();
                }
            }
        }

        private void LoadDashboard() {
            var newDashboard = new Dashboard();

            // When the controller has no stored layout, the stream is null and the designer gets a
            // new blank dashboard.
            using (var stream = controller.GetXmlStreamOrNull()) {
                if (stream != null) {
                    newDashboard.LoadFromXml(stream);
                }
            }
            dashboardDesigner1.Dashboard = newDashboard;
        }

        protected override void OnFormClosing(FormClosingEventArgs e) {
            using (var stream = new MemoryStream()) {
                dashboardDesigner1.Dashboard.SaveToXml(stream);
                // The layout is written through a copy whose SQL connection parameters are emptied,
                // so the open dashboard keeps its connections and none are stored in the layout.
                stream.Position = 0;
                using (var copy = new Dashboard()) {
                    copy.LoadFromXml(stream);
                    RemoveConnectionData(copy);
                    // Truncating first stops bytes from the longer first save trailing after the
                    // copy's XML.
                    stream.SetLength(0);
                    copy.SaveToXml(stream);
                }
                var sr = new StreamReader(stream);
                stream.Position = 0;
                controller.Save(sr.ReadToEnd());
            }

            // Saving runs before base raises FormClosing, so the layout is saved even if a handler
            // then cancels the close.
            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
