using System;
using System.Data;
using DevExpress.DashboardWin;
using DevExpress.XtraPrinting;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit.Forms;
using VELVORA.GEObüro.ManagementCockpit.IO;
using VELVORA.GEObüro.ManagementCockpit.Models;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.ManagementCockpit
{
    /// <summary>
    /// Builds the controllers of the cockpit's two pages on the program's database connection.
    /// </summary>
    public class ControllerFactory
    {
        /// <summary>
        /// The dashboard views read the company of the main window; their dashboards are the rows
        /// of the data set that loadDataSet fills.
        /// </summary>
        public AnsichtenController CreateAnsichtenController(GEObüroMain gbform, DataSet dataSet, Ansichten ansichten, DashboardViewer dashboardViewer, Action loadDataSet)
        {
            var selectConverter = new FirmaSelectConverter(gbform);
            var scope = new ManagementCockpitScope(new FirmaContext(selectConverter, GBDB.Instance),
                allowCustomDashboards: true, allowNewDashboard: true, allowEditDashboard: true, allowFile: false, allowEditDataSource: false);
            return new AnsichtenController(new ManagementCockpitModel(dataSet, loadDataSet), ansichten, gbform, scope,
                gbform.CreateUserCommunicator(), new DashboardPdfExporter(dashboardViewer), selectConverter);
        }

        /// <summary>
        /// The overview reads the company that firma selects and prints the given layout.
        /// </summary>
        public ÜbersichtController CreateÜbersichtController(IFirmaSelection firma, IPrintable layout, IDruckManagement druckManagement, DateRangeController dateRangeController)
        {
            var dataContext = new FirmaContext(new FirmaSelectConverter(firma), GBDB.Instance);
            return new ÜbersichtController(dataContext, druckManagement, new PrintablePdfExporter(layout), GEObüroMain.gbform, firma, dateRangeController);
        }
    }
}
